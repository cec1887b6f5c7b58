// Stand-in for StrangeIoC's ICommandBinder (strange.extensions.command.api).
using strange.extensions.command.impl;

namespace strange.extensions.command.api
{
    /// <summary>Binds signals to the commands they run.</summary>
    public interface ICommandBinder
    {
        /// <summary>The binding of a signal (a strange.extensions.signal.impl signal).</summary>
        CommandBinding Bind(object key);
    }
}
