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
        /// The text of the type, or the type's name when the dictionary has none.
        /// </summary>
        public static string GetString(TextDictType type)
        {
            if (texts == null)
            {
                var text = Resources.Load<TextAsset>("Config/TextDict");
                texts = text == null ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(text.text);
            }
            return texts.TryGetValue(type.ToString(), out var value) ? value : type.ToString();
        }
    }
}
