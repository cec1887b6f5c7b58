/*
 * Relogin command with a static IsCanUse flag shared by all instances; its Execute does nothing.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Login
{
    public class ReloginCommand : LoginBaseCommand
    {
        public static bool IsCanUse = true;
        public override void Execute()
        {
        }
    }
}
