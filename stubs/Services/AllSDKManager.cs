// Stand-in for the channel SDK (store channel init, logout, analytics reports, vibration):
// every call is recorded; once it is initialised, so is the red-packet cash service.
using com.bribevex.SDK.RedPacket;
using Stubs;

namespace com.bribevex.ChannelSDK
{
    /// <summary>The channel SDK facade.</summary>
    public static class AllSDKManager
    {
        /// <summary>Initialises the channel; the red-packet cash service starts with it.</summary>
        public static void InitSDK()
        {
            ServiceLog.Record("AllSDKManager.InitSDK");
            RedPacketManager.IsInitSuccess = true;
        }

        public static void Logout() => ServiceLog.Record("AllSDKManager.Logout");

        /// <summary>Analytics report of a rewarded video.</summary>
        public static void RewardReport(string action, string source) => ServiceLog.Record("AllSDKManager.RewardReport " + action + " " + source);

        /// <summary>Analytics report of a full-screen (interstitial) ad.</summary>
        public static void FullScreenReport(string action, string source) => ServiceLog.Record("AllSDKManager.FullScreenReport " + action + " " + source);

        public static void Vibrate() => ServiceLog.Record("AllSDKManager.Vibrate");
    }
}
