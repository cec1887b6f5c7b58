// Stand-in for DOTween's Tween (DG.Tweening): the common part of Tweener and Sequence.
// Time is the engine loop's (DOTween's frame hook); ease is accepted and ignored (linear).
namespace DG.Tweening
{
    /// <summary>
    /// A timed animation: delay, loops (Yoyo plays every second pass backwards), play/pause and a
    /// completion callback.
    /// </summary>
    public abstract class Tween
    {
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isKilled;
        internal bool begun;
        internal float elapsed;
        internal UnityEngine.Object target;

        /// <summary>Delay plus all loops; infinite loops never end.</summary>
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        /// <summary>Goes to position t (delay included) of this tween; true when t is at its end.</summary>
        internal bool Goto(float t)
        {
            bool atEnd = t >= FullDuration;
            if (atEnd) t = FullDuration;
            float pos = t - delay;
            if (pos < 0)
            {
                if (begun) Apply(0);
                return false;
            }
            int loop = duration > 0 ? (int)(pos / duration) : 0;
            float p = pos - loop * duration;
            if (atEnd)
            {
                loop = loops - 1;
                p = duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = duration - p;
            Apply(p);
            return atEnd;
        }

        /// <summary>True when the target object was destroyed (a tween without target never is).</summary>
        internal bool TargetDestroyed => (object)target != null && target == null;

        /// <summary>Sets the animated values for position p (0..duration) of one loop.</summary>
        internal abstract void Apply(float p);
    }
}
