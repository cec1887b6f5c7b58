using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Text that may carry inline images and links; the plot screen writes its lines and names
    /// through it as through any Text.
    /// </summary>
    public class LinkImageText : Text
    {
    }
}
