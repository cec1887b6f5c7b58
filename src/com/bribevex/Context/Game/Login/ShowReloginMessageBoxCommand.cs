/*
 * Command bound to the relogin message box signal; its Execute does nothing.
 */
namespace com.bribevex.Context.Game.Login
{
    public class ShowReloginMessageBoxCommand : LoginBaseCommand
    {
        public override void Execute()
        {
        }
    }
}
