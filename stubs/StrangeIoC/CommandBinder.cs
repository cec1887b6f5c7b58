// Stand-in for StrangeIoC's signal command binder (strange.extensions.command.impl).
using strange.extensions.command.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
    /// <summary>
    /// Binds signals to commands, injected from the given injection binder. A signal has one
    /// command binding: binding it from another binder (a new context) replaces the old one.
    /// </summary>
    public class CommandBinder : ICommandBinder
    {
        private readonly InjectionBinder injectionBinder;

        public CommandBinder(InjectionBinder injectionBinder) => this.injectionBinder = injectionBinder;

        public CommandBinding Bind(object key)
        {
            BaseSignal signal = (BaseSignal)key;
            if (signal.binding == null || signal.binding.InjectionBinder != injectionBinder) signal.binding = new CommandBinding(injectionBinder);
            return signal.binding;
        }
    }
}
