// Stand-in for StrangeIoC's Signal, Signal<T> and Signal<T, U> (strange.extensions.signal.impl).
using System;

namespace strange.extensions.signal.impl
{
    /// <summary>Signal without arguments.</summary>
    public class Signal : BaseSignal
    {
        /// <summary>
        /// Unlike StrangeIoC's Signal, which also has RemoveListener and AddOnce, this stub's
        /// signal without arguments can only add listeners and dispatch.
        /// </summary>
        public void AddListener(Action callback) => Listen(callback);

        public void Dispatch() => Send<Action>(c => c());
    }

    /// <summary>Signal with one argument.</summary>
    public class Signal<T> : BaseSignal
    {
        public Signal() : base(typeof(T))
        {
        }

        public void AddListener(Action<T> callback) => Listen(callback);

        public void RemoveListener(Action<T> callback) => Unlisten(callback);

        public void Dispatch(T type1) => Send<Action<T>>(c => c(type1), type1);
    }

    /// <summary>Signal with two arguments.</summary>
    public class Signal<T, U> : BaseSignal
    {
        public Signal() : base(typeof(T), typeof(U))
        {
        }

        public void AddListener(Action<T, U> callback) => Listen(callback);

        public void RemoveListener(Action<T, U> callback) => Unlisten(callback);

        public void Dispatch(T type1, U type2) => Send<Action<T, U>>(c => c(type1, type2), type1, type2);
    }
}
