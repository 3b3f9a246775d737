// Stand-in for the AnyThink SDK's native ad (ATNativeAd, its listener, ATNativeAdView, ATNativeConfig,
// ATNativeItemProperty, ATNativeAdLoadingExtra): a load makes the placement ready and calls onAdLoaded; rendering
// a ready ad into a view uses it up and calls onAdImpressed; cleanAdView does nothing here.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATNativeAdListener
    {
        void onAdLoaded(string placementId);
        void onAdImpressed(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATNativeAdLoadingExtra
    {
        public const string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size_struct";
    }

    public class ATNativeItemProperty
    {
        public int x, y, width, height, textSize;
        public string backgroundColor, textColor;
        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
            this.backgroundColor = backgroundColor; this.textColor = textColor; this.textSize = textSize;
        }
    }

    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty;
        public ATNativeItemProperty mainImageProperty;
    }

    public class ATNativeAdView
    {
        public ATNativeConfig config;
        public ATNativeAdView(ATNativeConfig config) { this.config = config; }
    }

    public class ATNativeAd
    {
        public static readonly ATNativeAd Instance = new ATNativeAd();
        ATNativeAdListener listener;
        readonly ATPlacements placements = new ATPlacements();

        public void setListener(ATNativeAdListener listener) { this.listener = listener; }

        /// <summary>
        /// Extra settings such as the ad size are ignored and every load succeeds at once; SDK
        /// loads go over the network and can fail.
        /// </summary>
        public void loadNativeAd(string placementId, Dictionary<string, object> extra)
        {
            placements.Load(placementId);
            if (listener != null) listener.onAdLoaded(placementId);
        }

        public bool hasAdReady(string placementId) { return placements.IsReady(placementId); }

        public string checkAdStatus(string placementId) { return placements.Status(placementId); }

        /// <summary>
        /// The view's layout config is ignored and nothing is drawn, unlike the SDK.
        /// </summary>
        public void renderAdToScene(string placementId, ATNativeAdView view)
        {
            if (!placements.Use(placementId)) return;
            ATPlacements.Shown("native ad", placementId);
            if (listener != null) listener.onAdImpressed(placementId, new ATCallbackInfo(placementId, "Native"));
        }

        public void cleanAdView(string placementId, ATNativeAdView view) { }
    }
}
