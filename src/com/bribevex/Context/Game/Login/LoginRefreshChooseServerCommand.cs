/*
 * Server-choice refresh command built on the login command base, with no work in Execute.
 */
namespace com.bribevex.Context.Game.Login
{
    public class LoginRefreshChooseServerCommand : LoginBaseCommand
    {
        public override void Execute()
        {
        }
    }
}
