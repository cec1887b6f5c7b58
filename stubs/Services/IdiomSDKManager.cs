// Stand-in for the ad network (rewarded video, interstitial and native ads): a video is always
// ready and plays to its end at once; the interstitial is always ready and closes at once; no
// native ad shows.
using System;
using Stubs;

namespace com.bribevex.ChannelSDK
{
    /// <summary>The ad network facade.</summary>
    public static class IdiomSDKManager
    {
        /// <summary>Whether a native ad is showing.</summary>
        public static bool isShowNative;

        public static bool isVideoReady(bool flag) => true;

        /// <summary>Plays a rewarded video to its end: onSuccess.</summary>
        public static void showVideo(Action onSuccess, Action onFail)
        {
            ServiceLog.Record("IdiomSDKManager.showVideo");
            onSuccess?.Invoke();
        }

        public static void reloadVideo() => ServiceLog.Record("IdiomSDKManager.reloadVideo");

        public static bool readyInterstitialAd() => true;

        /// <summary>Shows the interstitial; onClose runs when it is closed.</summary>
        public static void showInterstitialAd(Action onClose)
        {
            ServiceLog.Record("IdiomSDKManager.showInterstitialAd");
            onClose?.Invoke();
        }

        public static void loadInterstitialAd(Action onLoaded)
        {
            ServiceLog.Record("IdiomSDKManager.loadInterstitialAd");
            onLoaded?.Invoke();
        }

        public static void loadNative() => ServiceLog.Record("IdiomSDKManager.loadNative");

        public static void cleanNative()
        {
            isShowNative = false;
            ServiceLog.Record("IdiomSDKManager.cleanNative");
        }
    }
}
