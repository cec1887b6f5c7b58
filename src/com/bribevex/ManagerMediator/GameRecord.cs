using Newtonsoft.Json;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Save record facade. Inside this class the name System is the member below, so framework
    /// types are written global::System.
    /// </summary>
    public class GameRecord
    {
        private static SystemRecord system;

        /// <summary>
        /// The account record, read once from Resources/Config/AccountRecord.json.
        /// </summary>
        public static SystemRecord System
        {
            get
            {
                if (system == null)
                {
                    var text = Resources.Load<TextAsset>("Config/AccountRecord");
                    system = text == null ? new SystemRecord() : JsonConvert.DeserializeObject<SystemRecord>(text.text);
                }
                return system;
            }
        }
    }
}
