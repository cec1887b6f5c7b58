/*
 * Login command base that also receives the content of the handled message as an untyped object.
 */
using com.bribevex.SDK.Message;

namespace com.bribevex.Context.Game.Login
{
    public abstract class LoginBaseMessageHandleCommand : LoginBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
