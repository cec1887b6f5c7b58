/*
 * Login-enter command that receives an injected boolean flag; its Execute does nothing.
 */
namespace com.bribevex.Context.Game.Login
{
    public class LoginEnterCommand : LoginBaseCommand
    {
        [Inject]
        public bool isDefault { get; set; }
        
        public override void Execute()
        {
        }
    }
}
