// Stand-in for the ad network (rewarded video, interstitial and native ads): a video plays
// to its end at once when one is ready (VideoReady, true unless a test says otherwise); the
// interstitial is always ready and closes at once; no native ad shows.
using System;
using Stubs;

namespace com.bribevex.ChannelSDK
{
    /// <summary>The ad network facade.</summary>
    public static class IdiomSDKManager
    {
        /// <summary>Whether a rewarded video is loaded (stand-in control).</summary>
        public static bool VideoReady = true;

        /// <summary>Whether a native ad is showing.</summary>
        public static bool isShowNative;

        public static bool isVideoReady(bool flag)
        {
            return VideoReady;
        }

        /// <summary>Plays a rewarded video: onSuccess when one is ready, otherwise onFail.</summary>
        public static void showVideo(Action onSuccess, Action onFail)
        {
            ServiceLog.Record("IdiomSDKManager.showVideo");
            if (VideoReady)
            {
                onSuccess?.Invoke();
            }
            else
            {
                onFail?.Invoke();
            }
        }

        public static void reloadVideo()
        {
            ServiceLog.Record("IdiomSDKManager.reloadVideo");
        }

        public static bool readyInterstitialAd()
        {
            return true;
        }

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

        public static void loadNative()
        {
            ServiceLog.Record("IdiomSDKManager.loadNative");
        }

        public static void cleanNative()
        {
            isShowNative = false;
            ServiceLog.Record("IdiomSDKManager.cleanNative");
        }
    }
}
