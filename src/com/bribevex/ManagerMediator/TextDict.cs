using System.Collections.Generic;
using com.bribevex.Common;
using Newtonsoft.Json;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Texts by TextDictType name, read once from Resources/Config/TextDict.json.
    /// </summary>
    public class TextDict
    {
        private static Dictionary<string, string> texts;

        /// <summary>
        /// The text of the type.
        /// </summary>
        public static string GetString(TextDictType type)
        {
            if (texts == null)
            {
                texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Config/TextDict").text);
            }
            return texts[type.ToString()];
        }
    }
}
