// Stand-in for spine-unity's SkeletonRenderer (Spine.Unity): base of SkeletonAnimation.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>Renders a skeleton (nothing to draw headless).</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
    }
}
