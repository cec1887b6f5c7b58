/*
 * Abstract base for login mediators that injects the login model and the login signal manager.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Login
{
    public abstract class LoginBaseUIMediator : UIMediator
    {
        [Inject]
        public LoginModel Model { get; set; }

        [Inject]
        public LoginSignalManager SignalManager { get; set; }
    }
}
