// Stand-in for DOTween's DOTween class (DG.Tweening): creates tweens and runs them with the
// engine loop's time (one tick registered in UnityEngine.Engine.FrameHooks).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Runs every playing tween once per frame by Time.deltaTime. A tween whose target was
    /// destroyed, or whose getter/setter throws, is killed without callbacks (DOTween's safe mode).
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> running = new List<Tween>();
        private static readonly Action tick = Tick;
        private static int lastFrame;
        internal static bool callbacksOn = true;

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return f => setter(from + (endValue - from) * f);
            });
        }

        /// <summary>
        /// Sends every tween (except endless loops) to its end and removes it; with callbacks their
        /// OnComplete run. Returns how many were completed.
        /// </summary>
        public static int CompleteAll(bool withCallbacks = false)
        {
            int count = 0;
            foreach (Tween t in running.ToArray())
            {
                if (t.loops < 0 || t.isKilled) continue;
                callbacksOn = withCallbacks;
                try { Finish(t); }
                finally { callbacksOn = true; }
                count++;
            }
            return count;
        }

        internal static void Add(Tween t)
        {
            if (!Engine.FrameHooks.Contains(tick)) Engine.FrameHooks.Add(tick);
            DropOldWorld();
            running.Add(t);
        }

        internal static void Remove(Tween t) => running.Remove(t);

        internal static void Kill(Tween t)
        {
            t.isKilled = true;
            running.Remove(t);
        }

        /// <summary>After Engine.Reset (the frame count went back) the old world's tweens are dropped.</summary>
        private static void DropOldWorld()
        {
            if (Time.frameCount < lastFrame) running.Clear();
            lastFrame = Time.frameCount;
        }

        private static void Tick()
        {
            DropOldWorld();
            foreach (Tween t in running.ToArray())
            {
                if (t.isKilled || !t.isPlaying) continue;
                if (t.TargetDestroyed)
                {
                    Kill(t);
                    continue;
                }
                t.elapsed += Time.deltaTime;
                bool done;
                try
                {
                    done = t.Goto(t.elapsed);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween's target or callback failed, the tween is killed: " + e.Message);
                    Kill(t);
                    continue;
                }
                if (done) Complete(t);
            }
        }

        private static void Finish(Tween t)
        {
            t.elapsed = t.FullDuration;
            t.Goto(t.elapsed);
            Complete(t);
        }

        private static void Complete(Tween t)
        {
            t.isComplete = true;
            Kill(t);
            if (callbacksOn) t.onComplete?.Invoke();
        }
    }
}
