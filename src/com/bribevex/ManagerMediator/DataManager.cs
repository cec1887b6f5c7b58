using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Table rows read from Resources/Tables/&lt;row class name&gt;.json (a JSON array), once per
    /// table, and found by their Id field.
    /// </summary>
    public class DataManager
    {
        private static readonly Dictionary<Type, Dictionary<int, object>> tables = new Dictionary<Type, Dictionary<int, object>>();

        /// <summary>
        /// The row whose Id is id, or null when the table has none.
        /// </summary>
        public static T GetTableData<T>(int id)
        {
            if (!tables.TryGetValue(typeof(T), out var rows))
            {
                rows = LoadTable<T>();
                tables[typeof(T)] = rows;
            }
            return rows.TryGetValue(id, out var row) ? (T)row : default(T);
        }

        private static Dictionary<int, object> LoadTable<T>()
        {
            var rows = new Dictionary<int, object>();
            var text = Resources.Load<TextAsset>("Tables/" + typeof(T).Name);
            var idField = typeof(T).GetField("Id");
            foreach (var row in JsonConvert.DeserializeObject<List<T>>(text.text))
            {
                rows[(int)idField.GetValue(row)] = row;
            }
            return rows;
        }
    }
}
