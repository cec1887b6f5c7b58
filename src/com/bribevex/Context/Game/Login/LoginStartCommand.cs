/*
 * Start command registered for the login context; its Execute does nothing.
 */
using com.bribevex.SDK.Message;

namespace com.bribevex.Context.Game.Login
{
    public class LoginStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
