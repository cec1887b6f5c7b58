// Stand-in for StrangeIoC's Command (strange.extensions.command.impl).
using strange.extensions.command.api;

namespace strange.extensions.command.impl
{
    /// <summary>Base of the commands; subclasses override Execute.</summary>
    public class Command : ICommand
    {
        public virtual void Execute()
        {
        }
    }
}
