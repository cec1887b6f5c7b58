using System;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads a prefab from Resources and hands back a copy placed under a parent.
    /// </summary>
    public class RInstancePrefabLoader
    {
        /// <summary>
        /// With resetTransform the copy keeps the prefab's local position, rotation and scale
        /// under parent; otherwise it keeps the prefab's world placement.
        /// </summary>
        public static void Load(string path, bool resetTransform, Transform parent, Action<bool, UnityEngine.Object> callback)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                callback?.Invoke(false, null);
                return;
            }
            GameObject go = UnityEngine.Object.Instantiate(prefab, parent);
            if (!resetTransform)
            {
                go.transform.position = prefab.transform.position;
            }
            callback?.Invoke(true, go);
        }
    }
}
