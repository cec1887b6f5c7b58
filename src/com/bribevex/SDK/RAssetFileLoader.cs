using System;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads an asset file of type T from Resources (an extension in the path is ignored).
    /// </summary>
    public class RAssetFileLoader<T> where T : UnityEngine.Object
    {
        /// <summary>
        /// Calls back with whether the asset was found and the asset itself; unload is accepted for
        /// the callers' sake, Resources keeps loaded assets anyway.
        /// </summary>
        public static void Load(string path, Action<bool, UnityEngine.Object> callback, bool unload = false, LoaderMode mode = LoaderMode.Sync)
        {
            T asset = Resources.Load<T>(path);
            callback(asset != null, asset);
        }
    }
}
