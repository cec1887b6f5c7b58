// Stand-in for the Unity engine (coroutines and yield instructions), run by the frame loop of Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Something a coroutine can yield. Subclasses outside the engine (DOTween's WaitForCompletion) override
    /// KeepWaiting: the coroutine resumes on the first frame after the yield on which it is false.</summary>
    public class YieldInstruction
    {
        public virtual bool KeepWaiting => false;
    }

    /// <summary>Resumes once that many seconds of loop time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes at the end of the current frame, after everything else ran.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A yield instruction as an enumerator that runs while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    /// <summary>A running coroutine: a stack of enumerators (a yielded IEnumerator runs to completion first).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal double until;
        internal int frame;

        public override bool KeepWaiting => !done;
    }

    /// <summary>The scheduler behind StartCoroutine.</summary>
    static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, name = name };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running) if (match(c)) c.done = true;
            running.RemoveAll(c => c.done);
        }

        /// <summary>Resumes the coroutines whose wait is over (endOfFrame: those waiting for the end of the frame).</summary>
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || Time.frameCount < c.frame || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (c.wait is WaitForSeconds ? Time.now < c.until - 1e-5 : c.wait is YieldInstruction y && y.KeepWaiting) continue;
                Advance(c);
            }
            running.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.frame = Time.frameCount + (y is WaitForEndOfFrame ? 0 : 1);
                if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
                return;
            }
        }
    }
}
