using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Server groups and servers, read from Resources/Config/ServerList.json.
    /// </summary>
    public class ServerListConfig
    {
        public class GroupInfo
        {
            public int Id;
        }

        public class ServerInfo
        {
            public int Id;
            public int GroupId;
            /// <summary>
            /// A hidden server is listed in its group but never offered to the player.
            /// </summary>
            public bool Hidden;
        }

        public List<GroupInfo> Groups = new List<GroupInfo>();
        public List<ServerInfo> Servers = new List<ServerInfo>();

        private Dictionary<int, List<ServerInfo>> allGroupServerDic;

        /// <summary>
        /// Servers by group as sent by the login server; null until such a list arrives.
        /// </summary>
        public Dictionary<int, List<ServerInfo>> AllGroupServerInfoDic { get; set; }

        /// <summary>
        /// Servers of the settings by group id, groups in the order the settings list them.
        /// </summary>
        public Dictionary<int, List<ServerInfo>> AllGroupServerDic
        {
            get
            {
                if (allGroupServerDic == null)
                {
                    allGroupServerDic = new Dictionary<int, List<ServerInfo>>();
                    foreach (var group in Groups)
                    {
                        allGroupServerDic[group.Id] = Servers.FindAll(s => s.GroupId == group.Id);
                    }
                }
                return allGroupServerDic;
            }
        }

        public GroupInfo GetGroupInfoById(int groupId)
        {
            return Groups.Find(g => g.Id == groupId);
        }

        public ServerInfo GetServerById(int serverId)
        {
            return Servers.Find(s => s.Id == serverId);
        }

        /// <summary>
        /// False for an unknown (null) or hidden server.
        /// </summary>
        public bool IsShowServerInfo(ServerInfo info)
        {
            return info != null && !info.Hidden;
        }
    }
}
