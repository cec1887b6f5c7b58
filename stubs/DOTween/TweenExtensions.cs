// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions (DG.Tweening): settings,
// sequence building, play control and WaitForCompletion.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Chainable settings of a tween (they return the tween), Sequence building and play control.
    /// </summary>
    public static class TweenExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Ignored: the stand-in is linear.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        /// <summary>loops -1 repeats forever; Yoyo plays every second loop backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.lastAppend = s.duration;
            return s.Place(s.duration, t);
        }

        public static Sequence Join(this Sequence s, Tween t) => s.Place(s.lastAppend, t);

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Place(atPosition, t);

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        /// <summary>A yield instruction that waits until the tween completes or is killed.</summary>
        public static YieldInstruction WaitForCompletion(this Tween t) => new WaitForTween(t);

        private sealed class WaitForTween : YieldInstruction
        {
            private readonly Tween tween;

            public WaitForTween(Tween tween) => this.tween = tween;

            public override bool KeepWaiting => !tween.isComplete && !tween.isKilled;
        }
    }
}
