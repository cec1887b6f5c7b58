// Stand-in for the WeChat sign-in: weixinLogin signs in at once and passes the account id to
// OnLoginSuccess, which the game sets (a stand-in cannot see the game).
using System;
using Stubs;

namespace com.bribevex.ChannelSDK
{
    /// <summary>The sign-in bridge.</summary>
    public static class SDKInteractionManager
    {
        /// <summary>The stand-in's signed-in account id.</summary>
        public const string AccountId = "wx-standin-user";

        /// <summary>Called with the account id when a sign-in succeeds.</summary>
        public static Action<string> OnLoginSuccess;

        public static void weixinLogin()
        {
            ServiceLog.Record("SDKInteractionManager.weixinLogin");
            OnLoginSuccess?.Invoke(AccountId);
        }
    }
}
