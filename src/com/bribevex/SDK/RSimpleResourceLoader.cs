using System;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads plain assets of type TAsset from Resources (an extension in the path is ignored).
    /// </summary>
    public class RSimpleResourceLoader<TLoader, TAsset> where TLoader : RSimpleResourceLoader<TLoader, TAsset> where TAsset : UnityEngine.Object
    {
        /// <summary>
        /// Calls back with whether the asset was found and the asset; unload is accepted for the
        /// callers' sake, Resources keeps loaded assets anyway.
        /// </summary>
        public static void Load(string path, Action<bool, TAsset> callback, bool unload = false)
        {
            TAsset asset = Resources.Load<TAsset>(path);
            callback(asset != null, asset);
        }
    }
}
