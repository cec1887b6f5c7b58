// Stand-in for StrangeIoC's ICommandBinding (strange.extensions.command.api).
namespace strange.extensions.command.api
{
    /// <summary>The commands one signal runs.</summary>
    public interface ICommandBinding
    {
        /// <summary>Adds command type T; a new T runs on every dispatch.</summary>
        ICommandBinding To<T>();
    }
}
