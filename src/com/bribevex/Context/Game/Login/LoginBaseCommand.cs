/*
 * Abstract base for login commands that gives each subclass the login model, the login signal
 * manager and the service through injection.
 */
using com.bribevex.Common;
using com.bribevex.SDK.Message;

namespace com.bribevex.Context.Game.Login
{
    public abstract class LoginBaseCommand : CommandBase
    {
        [Inject]
        public LoginModel Model { get; set; }

        [Inject]
        public LoginSignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }
}
