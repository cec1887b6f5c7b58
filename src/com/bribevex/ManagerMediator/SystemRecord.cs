using System.Collections.Generic;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Account-wide record: the player's roles by server id.
    /// </summary>
    public class SystemRecord
    {
        public Dictionary<int, AccountServerInfo> AccountServerInfoList = new Dictionary<int, AccountServerInfo>();
    }
}
