// Stand-in for the AnyThink SDK's banner ad (ATBannerAd, its listener, ATRect, ATSize, ATBannerAdLoadingExtra):
// a load makes the placement ready and calls onAdLoad; showing a ready banner calls onAdImpress; hide and
// re-show do nothing here. The banner stays loaded until cleanBannerAd.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATBannerAdListener
    {
        void onAdLoad(string placementId);
        void onAdImpress(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
        public const string kATBannerAdLoadingExtraAdaptiveWidth = "adaptive_width";
        public const string kATBannerAdLoadingExtraAdaptiveOrientation = "adaptive_orientation";
        public const int kATBannerAdLoadingExtraAdaptiveOrientationPortrait = 1;
    }

    public class ATSize
    {
        public int width, height;
        public bool usesPixel;
        public ATSize(int width, int height, bool usesPixel = false) { this.width = width; this.height = height; this.usesPixel = usesPixel; }
    }

    public class ATRect
    {
        public int x, y, width, height;
        public bool usesPixel;
        public ATRect(int x, int y, int width, int height, bool usesPixel = false) { this.x = x; this.y = y; this.width = width; this.height = height; this.usesPixel = usesPixel; }
    }

    public class ATBannerAd
    {
        public static readonly ATBannerAd Instance = new ATBannerAd();
        ATBannerAdListener listener;
        readonly ATPlacements placements = new ATPlacements();

        public void setListener(ATBannerAdListener listener) { this.listener = listener; }

        /// <summary>
        /// Extra settings such as banner size are ignored and every load succeeds at once; SDK
        /// loads go over the network and can fail.
        /// </summary>
        public void loadBannerAd(string placementId, Dictionary<string, object> extra)
        {
            placements.Load(placementId);
            if (listener != null) listener.onAdLoad(placementId);
        }

        /// <summary>
        /// The rect is ignored here; the SDK places the banner with it.
        /// </summary>
        public void showBannerAd(string placementId, ATRect rect)
        {
            if (!placements.IsReady(placementId)) return;
            ATPlacements.Shown("banner", placementId);
            if (listener != null) listener.onAdImpress(placementId, new ATCallbackInfo(placementId, "Banner"));
        }

        public void showBannerAd(string placementId) { }

        public void hideBannerAd(string placementId) { }

        public void cleanBannerAd(string placementId) { placements.Use(placementId); }
    }
}
