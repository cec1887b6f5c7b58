using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loader of 2D textures from Resources.
    /// </summary>
    public class RTexture2DLoader : RSimpleResourceLoader<RTexture2DLoader, Texture2D>
    {
    }
}
