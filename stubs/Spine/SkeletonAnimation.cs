// Stand-in for spine-unity's SkeletonAnimation (Spine.Unity): the component that plays a Spine
// skeleton; here it only keeps its AnimationState and plays its starting animation.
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

        /// <summary>
        /// The starting animation (set in the inspector, here in the prefab description), played
        /// on track 0 when the component wakes.
        /// </summary>
        public string AnimationName;

        public bool loop;

        public AnimationState state => animationState ??= new AnimationState();

        private void Awake()
        {
            if (!string.IsNullOrEmpty(AnimationName))
            {
                state.SetAnimation(0, AnimationName, loop);
            }
        }
    }
}
