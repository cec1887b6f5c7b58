// Stand-in for DOTween's Tweener (DG.Tweening): a tween of one value.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Tween of one value: when it starts (after its delay) it reads the start value through
    /// begin, which returns the setter for a fraction 0..1 of the way.
    /// </summary>
    public sealed class Tweener : Tween
    {
        private readonly Func<Action<float>> begin;
        private Action<float> set;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.Add(this);
        }

        internal override void Apply(float p)
        {
            if (TargetDestroyed) return;
            if (!begun)
            {
                begun = true;
                set = begin();
            }
            set(duration > 0 ? p / duration : 1);
        }
    }
}
