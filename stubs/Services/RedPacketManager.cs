// Stand-in for the red-packet cash service: it starts uninitialised with no cash and is
// initialised by the channel SDK's InitSDK (a test may set IsInitSuccess, isHaveRedCash and
// cashNum's text); its handlers record the call and pay nothing.
using Stubs;
using UnityEngine.UI;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>The red-packet cash service.</summary>
    public class RedPacketManager
    {
        public static bool IsInitSuccess;

        public static RedPacketManager Instance { get; } = new RedPacketManager();

        public bool isHaveRedCash;

        /// <summary>The service's cash amount label.</summary>
        public Text cashNum = new Text { text = "0" };

        /// <summary>Opens the withdrawal flow.</summary>
        public void GetCashHandler() => ServiceLog.Record("RedPacketManager.GetCashHandler");

        /// <summary>Opens the watch-a-video-for-cash flow.</summary>
        public void GetADHandler(bool flag) => ServiceLog.Record("RedPacketManager.GetADHandler " + flag);
    }
}
