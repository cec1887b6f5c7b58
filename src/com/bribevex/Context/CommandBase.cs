using strange.extensions.command.impl;

namespace com.bribevex.Context
{
    /// <summary>
    /// Base of the game's commands: each one states what it does in Execute.
    /// </summary>
    public abstract class CommandBase : Command
    {
        public abstract override void Execute();
    }
}
