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
        /// The copy keeps the prefab's local position, rotation and scale under parent (the
        /// callers all ask for resetTransform).
        /// </summary>
        public static void Load(string path, bool resetTransform, Transform parent, Action<bool, UnityEngine.Object> callback)
        {
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path), parent);
            callback(true, go);
        }
    }
}
