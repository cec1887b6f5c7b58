using Newtonsoft.Json;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Save record facade.
    /// </summary>
    public class GameRecord
    {
        private static SystemRecord system;

        /// <summary>
        /// The account record, read once from Resources/Config/AccountRecord.json.
        /// </summary>
        public static SystemRecord System
        {
            get { return system ?? (system = JsonConvert.DeserializeObject<SystemRecord>(Resources.Load<TextAsset>("Config/AccountRecord").text)); }
        }
    }
}
