// Stand-in for StrangeIoC's BaseSignal (strange.extensions.signal.impl): the listeners and the
// commands a CommandBinder bound to the signal.
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Keeps the listeners of a signal; a dispatch calls the listeners (those added at that
    /// moment), then the bound commands.
    /// </summary>
    public class BaseSignal
    {
        private readonly List<Delegate> listeners = new List<Delegate>();
        private readonly Type[] types;
        internal CommandBinding binding;

        protected BaseSignal(params Type[] types) => this.types = types;

        protected void Listen(Delegate callback)
        {
            if (!listeners.Contains(callback)) listeners.Add(callback);
        }

        protected void Unlisten(Delegate callback) => listeners.Remove(callback);

        protected void Send<TCallback>(Action<TCallback> call, params object[] args) where TCallback : Delegate
        {
            foreach (Delegate callback in listeners.ToArray()) call((TCallback)callback);
            binding?.Run(types, args);
        }
    }
}
