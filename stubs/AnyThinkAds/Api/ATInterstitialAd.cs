// Stand-in for the AnyThink SDK's interstitial ad (ATInterstitialAd and its listener): a load makes the placement
// ready and calls onInterstitialAdLoad; showing a ready ad uses it up and calls show, then close.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATInterstitialAdListener
    {
        void onInterstitialAdLoad(string placementId);
        void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATInterstitialAd
    {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();
        ATInterstitialAdListener listener;
        readonly ATPlacements placements = new ATPlacements();

        public void setListener(ATInterstitialAdListener listener) { this.listener = listener; }

        /// <summary>
        /// Ignores extra and succeeds at once; the real SDK loads later over the network and may
        /// fail.
        /// </summary>
        public void loadInterstitialAd(string placementId, Dictionary<string, object> extra)
        {
            placements.Load(placementId);
            if (listener != null) listener.onInterstitialAdLoad(placementId);
        }

        public bool hasInterstitialAdReady(string placementId) { return placements.IsReady(placementId); }

        public string checkAdStatus(string placementId) { return placements.Status(placementId); }

        /// <summary>
        /// Both callbacks fire within this call.
        /// </summary>
        public void showInterstitialAd(string placementId)
        {
            if (!placements.Use(placementId)) return;
            ATPlacements.Shown("interstitial", placementId);
            if (listener == null) return;
            listener.onInterstitialAdShow(placementId, new ATCallbackInfo(placementId, "Interstitial"));
            listener.onInterstitialAdClose(placementId, new ATCallbackInfo(placementId, "Interstitial"));
        }
    }
}
