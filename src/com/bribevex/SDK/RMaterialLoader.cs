using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loader of Materials from Resources.
    /// </summary>
    public class RMaterialLoader : RSimpleResourceLoader<RMaterialLoader, Material>
    {
    }
}
