// Stand-in for DOTween's Sequence (DG.Tweening): a timeline of tweens.
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Timeline of tweens: Append places after the end, Join at the last Append's start, Insert
    /// at an absolute time. The sequence drives its tweens; they no longer run alone.
    /// </summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        internal readonly List<float> starts = new List<float>();
        internal float lastAppend;

        internal Sequence() => DOTween.Add(this);

        internal Sequence Place(float at, Tween t)
        {
            DOTween.Remove(t);
            children.Add(t);
            starts.Add(at);
            if (at + t.FullDuration > duration) duration = at + t.FullDuration;
            return this;
        }

        internal override void Apply(float p)
        {
            begun = true;
            // Tweens not reached yet go back to their start, the later ones first; then the reached
            // ones are set in timeline order, so the last started one wins on a shared value.
            for (int i = children.Count - 1; i >= 0; i--)
            {
                if (p < starts[i] && children[i].begun)
                {
                    children[i].Goto(0);
                    children[i].isComplete = false;
                }
            }
            for (int i = 0; i < children.Count; i++)
            {
                Tween child = children[i];
                if (p < starts[i] || child.TargetDestroyed) continue;
                bool done = child.Goto(p - starts[i]);
                if (done && !child.isComplete)
                {
                    child.isComplete = true;
                    if (DOTween.callbacksOn) child.onComplete?.Invoke();
                }
                else if (!done) child.isComplete = false;
            }
        }
    }
}
