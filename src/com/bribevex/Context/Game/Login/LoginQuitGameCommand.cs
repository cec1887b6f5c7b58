/*
 * Quit-to-login command: it sets ReloginCommand's static flag back to true, dispatches the relogin
 * signal, then logs out through AllSDKManager.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Login
{
    public class LoginQuitGameCommand : LoginBaseCommand
    {
        public override void Execute()
        {
            ReloginCommand.IsCanUse = true; // 退出登录，再重新登录的话要重新赋值为true

            Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal.Dispatch();
            AllSDKManager.Logout();
        }
    }
}
