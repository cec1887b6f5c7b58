using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loader of Textures from Resources.
    /// </summary>
    public class RTextureLoader : RSimpleResourceLoader<RTextureLoader, Texture>
    {
    }
}
