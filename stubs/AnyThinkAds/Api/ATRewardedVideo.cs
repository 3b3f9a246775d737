// Stand-in for the AnyThink SDK's rewarded video (ATRewardedVideo and its listener): a load makes the placement
// ready and calls onRewardedVideoAdLoaded; showing a ready video uses it up and calls play start, play end,
// onReward, then closed with isReward true.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        ATRewardedVideoListener listener;
        readonly ATPlacements placements = new ATPlacements();

        public void setListener(ATRewardedVideoListener listener) { this.listener = listener; }

        /// <summary>
        /// Ignores extra and succeeds at once; the real SDK loads later over the network and may
        /// fail.
        /// </summary>
        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            placements.Load(placementId);
            if (listener != null) listener.onRewardedVideoAdLoaded(placementId);
        }

        public bool hasAdReady(string placementId) { return placements.IsReady(placementId); }

        public string checkAdStatus(string placementId) { return placements.Status(placementId); }

        /// <summary>
        /// All four callbacks fire within this call, not as the player watches.
        /// </summary>
        public void showAd(string placementId)
        {
            if (!placements.Use(placementId)) return;
            ATPlacements.Shown("rewarded video", placementId);
            if (listener == null) return;
            listener.onRewardedVideoAdPlayStart(placementId, new ATCallbackInfo(placementId, "RewardedVideo"));
            listener.onRewardedVideoAdPlayEnd(placementId, new ATCallbackInfo(placementId, "RewardedVideo"));
            listener.onReward(placementId, new ATCallbackInfo(placementId, "RewardedVideo"));
            listener.onRewardedVideoAdPlayClosed(placementId, true, new ATCallbackInfo(placementId, "RewardedVideo"));
        }
    }
}
