// Stand-in for spine-unity's SkeletonAnimation (Spine.Unity): the component that plays a Spine
// skeleton; here it only keeps its AnimationState.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Skeleton component whose state keeps the animation each track plays. Every component (a
    /// copy too) has its own state.
    /// </summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized]
        private AnimationState animationState;
        [NonSerialized]
        private SkeletonAnimation owner;

        public AnimationState state
        {
            get
            {
                if (animationState == null || !ReferenceEquals(owner, this))
                {
                    animationState = new AnimationState();
                    owner = this;
                }
                return animationState;
            }
        }
    }
}
