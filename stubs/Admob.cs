// Stand-in for the admob ad plug-in (not the ad service): an ad is ready once it was loaded with a non-empty
// unit id; showing it uses it up and raises its events at once. Banners are only noted.
using System.Collections.Generic;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed", onRewarded = "onRewarded";
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 2;
    }

    public class Admob
    {
        static Admob instance;
        public static Admob Instance() => instance ??= new Admob();
        /// <summary>The host starts each run with a new plug-in, without the handlers of an earlier run.</summary>
        public static void Reset() => instance = null;

        public AdmobEventHandler interstitialEventHandler, rewardedVideoEventHandler;
        public readonly HashSet<string> banners = new HashSet<string>();
        string interstitialId;
        bool interstitialReady, videoReady;

        public void initAdmob(string bannerId, string fullId) => interstitialId = fullId;
        public void loadInterstitial() => interstitialReady = !string.IsNullOrEmpty(interstitialId);
        public void loadRewardedVideo(string rewardedVideoId) => videoReady = !string.IsNullOrEmpty(rewardedVideoId);
        public bool isInterstitialReady() => interstitialReady;
        public bool isRewardedVideoReady() => videoReady;

        public void showInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }

        public void showRewardedVideo()
        {
            if (!videoReady) return;
            videoReady = false;
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, "");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) => banners.Add(instanceName);
        public void removeBanner(string instanceName) => banners.Remove(instanceName);
    }
}
