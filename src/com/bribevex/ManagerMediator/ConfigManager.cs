/*
 * Deserializes two JSON text assets from Resources with Newtonsoft on first access and keeps each
 * result in a static field for later calls.
 */
using com.bribevex.Common;
using Newtonsoft.Json;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Settings read once from Resources/Config; later reads return the same objects.
    /// </summary>
    public class ConfigManager
    {
        private static AppInfoConfig appInfoConfig;
        private static ServerListConfig serverListConfig;

        public static AppInfoConfig AppInfoConfig
        {
            // If the file holds only null, the field stays null and the file is parsed again on
            // every read.
            get { return appInfoConfig ?? (appInfoConfig = Load<AppInfoConfig>("Config/AppInfo")); }
        }

        public static ServerListConfig ServerListConfig
        {
            get { return serverListConfig ?? (serverListConfig = Load<ServerListConfig>("Config/ServerList")); }
        }

        private static T Load<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>(path).text);
        }
    }
}
