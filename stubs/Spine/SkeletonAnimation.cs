// Stand-in for spine-unity's SkeletonAnimation (Spine.Unity): the component that plays a Spine
// skeleton; here it only keeps its AnimationState.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Skeleton component whose state keeps the animation each track plays. Every component (a
    /// copy too: Instantiate skips the [NonSerialized] field) has its own state.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        [NonSerialized]
        private AnimationState animationState;

        public AnimationState state => animationState ??= new AnimationState();
    }
}
