// Stand-in for StrangeIoC's ICommand (strange.extensions.command.api).
namespace strange.extensions.command.api
{
    /// <summary>A unit of work run when its bound signal is dispatched.</summary>
    public interface ICommand
    {
        void Execute();
    }
}
