// Stand-in for StrangeIoC's Command (strange.extensions.command.impl).
namespace strange.extensions.command.impl
{
    /// <summary>Base of the commands; subclasses override Execute.</summary>
    public class Command
    {
        public virtual void Execute()
        {
        }
    }
}
