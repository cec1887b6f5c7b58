// Stand-in for StrangeIoC's command binding (strange.extensions.command.impl).
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;

namespace strange.extensions.command.impl
{
    /// <summary>
    /// The commands of one signal. On dispatch each runs as a new instance whose [Inject]
    /// members get the signal's arguments (by type, in order) and the injection bindings.
    /// </summary>
    public class CommandBinding
    {
        private readonly List<Type> commands = new List<Type>();

        internal CommandBinding(InjectionBinder injectionBinder) => InjectionBinder = injectionBinder;

        internal InjectionBinder InjectionBinder { get; }

        public CommandBinding To<T>()
        {
            commands.Add(typeof(T));
            return this;
        }

        internal void Run(Type[] types, object[] args)
        {
            foreach (Type type in commands.ToArray())
            {
                var command = (Command)Activator.CreateInstance(type);
                InjectionBinder.Inject(command, types, args);
                command.Execute();
            }
        }
    }
}
