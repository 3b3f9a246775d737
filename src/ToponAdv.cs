/*
 * Puts the AnyThink ad SDK behind the BaseAdv Load and Show methods for banner, interstitial,
 * rewarded video and native ads. Init loads the tool plugins and then initSDK, which sets the
 * channel map, logging and location lookup before starting the SDK; InitListener then schedules
 * the first banner, video and interstitial loads. Each ad type registers its listener once, in a
 * static field, on its first load. Every load or show path except loadBannerAd returns early when
 * AdvManager.isOpenAdv is false. Listeners report outcomes as adEvent dispatches, reload through
 * baseAdv after failures, and restore the splash flag that showInterstitialAd and showVideo
 * cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;
using AnyThinkAds.ThirdParty.LitJson;
using AnyThinkAds.Demo;

public class ToponAdv : MonoSingleton<ToponAdv>, BaseAdv
{
    /// <summary>
    /// appId, appKey and splashId also go to the Android splash launch in TurnToSplashActivity,
    /// while bannerId, interstitalId and rewardVideoId key the SDK calls for their ad types.
    /// </summary>
    public const string appKey = "YOUR_TOPON_APP_KEY";
    public const string appId = "YOUR_TOPON_APP_ID";
    public const string bannerId = "YOUR_TOPON_BANNER_PLACEMENT_ID";
    public const string interstitalId = "YOUR_TOPON_INTERSTITIAL_PLACEMENT_ID";
    public const string rewardVideoId = "YOUR_TOPON_REWARDED_VIDEO_PLACEMENT_ID";
    public const string nativeId = "";
    public const string splashId = "YOUR_TOPON_SPLASH_PLACEMENT_ID";
    int Width = Screen.width;
    private int screenWidth;

    /// <summary>
    /// LoadBanner through ShowNative are the BaseAdv entry points, and each forwards to the
    /// lower-case method for its ad type, where the isOpenAdv checks live.
    /// </summary>
    public void LoadBanner()
    {
        loadBannerAd();
    }
    public void ShowBanner()
    {
        showBannerAd();
    }

    public void LoadInters()
    {
        loadInterstitialAd();
    }
    public void ShowInters()
    {
        showInterstitialAd();
    }

    public void LoadVideo()
    {
        loadVideo();
    }
    public void ShowVideo()
    {
        showVideo();
    }

    public void HideBanner()
    {
        hideBannerAd();
    }
    public void ReShowBanner()
    {
        reshowBannerAd();
    }

    public void LoadNative()
    {
        loadNative();
    }
    public void CleanNativeView()
    {
        cleanNativeView();
    }
    public void ShowNative()
    {
        showNative();
    }
    public void ClickNative()
    {
    }

    public static void TurnToSplashActivity()
    {
        // Static, so it needs no singleton instance: it creates an Android-side Java object by
        // class name and calls its GotoSplashActivity with the app id, key and splash placement,
        // ignoring the bool it returns. AndroidJavaObject works only in an Android player.
        AndroidJavaObject jo = new AndroidJavaObject("com.telvarel.unity.Unity2Android");
        jo.Call<bool>("GotoSplashActivity", appId, appKey, splashId);
    }
    public void GotoSplashActivity()
    {
    }

    public void InterstitialSuccessFunction(string str)
    {
        // Both handlers ignore their string argument and dispatch straight onto adEvent, not
        // through eventManager.
        MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstialSuccess);
    }
    public void InterstitiaFailFunction(string str)
    {
        MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
    }

    public void Init()
    {
        // The plugins load before initSDK; the first ad loads don't start here but in
        // InitListener.initSuccess, once the SDK reports success.
        AnyThinkAds.Demo.ATManager.loadToolsPlugins();
        initSDK();
    }

    public void initSDK()
    {
        Print.Log("Developer Version of the runtime: " + Application.unityVersion);
        Print.Log("Developer init sdk");
        
        Print.Log(" Developer Screen size : {" + Screen.width + ", " + Screen.height + "}");

        //自定义宏变量
        Dictionary<string, string> dictCustom = new Dictionary<string, string>();
        // The channel is set as a custom map before ATSDKAPI.initSDK, so the SDK has it from its
        // first start.
        dictCustom.Add("channel", Unity2AndroidManager.ChannelId);
        ATSDKAPI.initCustomMap(dictCustom);

        // SDK debug logging follows the game's own Print.isDebug switch.
        ATSDKAPI.setLogDebug(Print.isDebug);
        Print.Log("Developer DataConsent: " + ATSDKAPI.getGDPRLevel());
        Print.Log("Developer isEUTrafic: " + ATSDKAPI.isEUTraffic());
        // The answer arrives in GetLocationListener, which may open the consent dialog; initSDK
        // reports back through InitListener.
        ATSDKAPI.getUserLocation(new GetLocationListener());
        ATSDKAPI.initSDK(appId, appKey, new InitListener());
    }

    // 弹出隐私政策
    public void showGDPRAuth()
    {
        Print.Log("Developer showGDPRAuth");
        ATSDKAPI.showGDPRAuth();
    }

    void Start()
    {
        screenWidth = Screen.width;
    }

    // Banner
    private static BannerCallback bannerCallback;
    private static bool isBannerReady;

    public void loadBannerAd()
    {
        // bannerCallback is static, so the listener is made and registered once and reused by
        // every later load.
        if (bannerCallback == null)
        {
            bannerCallback = new BannerCallback();
            ATBannerAd.Instance.setListener(bannerCallback);
        }

        Dictionary<string, object> localInfo = new Dictionary<string, object>();
        // The banner is full screen width and 17% of it high, truncated to int: a 1080-wide screen
        // gives 1080 x 183, since 1080 * 0.17 = 183.6. Unlike the other load methods, this one
        // does not check isOpenAdv; only showing is gated.
        ATSize bannerSize = new ATSize(Screen.width, (int)(Screen.width * 0.17f), true);
        localInfo.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, bannerSize);
        localInfo.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveWidth, bannerSize.width);
        localInfo.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveOrientation, ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveOrientationPortrait);
        ATBannerAd.Instance.loadBannerAd(bannerId, localInfo);
    }
    //显示Banner
    public void showBannerAd()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // The same 17% height as the load request, with y = Screen.height - height - 20: on
        // 1080x1920 the height is 183 and y is 1920 - 183 - 20 = 1717.
        ATRect rect = new ATRect(0, (Screen.height - (int)(Screen.width * 0.17f) - 20), Screen.width, (int)(Screen.width * 0.17f), true);
        ATBannerAd.Instance.showBannerAd(bannerId, rect);
    }
    //销毁Banner缓存
    public void removeBannerAd()
    {
        // Clears the SDK's banner cache for bannerId, with no isOpenAdv check; no BaseAdv wrapper
        // above forwards here.
        ATBannerAd.Instance.cleanBannerAd(bannerId);
    }
    //隐藏Banner
    public void hideBannerAd()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        ATBannerAd.Instance.hideBannerAd(bannerId);
    }
    //重新显示Banner广告
    public void reshowBannerAd()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // Uses the overload without a rect, unlike showBannerAd.
        ATBannerAd.Instance.showBannerAd(bannerId);
    }
    //Interstitial
    private static InterstitalCallback callback;

    //触发加载插屏广告单元
    public void loadInterstitialAd()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // Static like bannerCallback, so the interstitial listener is registered only on the first
        // load that gets past isOpenAdv.
        if (callback == null)
        {
            callback = new InterstitalCallback();
            ATInterstitialAd.Instance.setListener(callback);
        }
        // If an ad is already ready, no load is made, so the repeated LoadInters calls from the
        // failure paths don't request over an unused ad.
        if (ATInterstitialAd.Instance.hasInterstitialAdReady(interstitalId))
        {
            return;
        }
        Dictionary<string, object> localInfo = new Dictionary<string, object>();
        localInfo.Add("UseRewardedVideoAsInterstitial", "0");
        ATInterstitialAd.Instance.loadInterstitialAd(interstitalId, localInfo);
    }

    /// <summary>
    /// Only logs the readiness and status strings for the interstitial placement; it returns
    /// nothing and changes nothing.
    /// </summary>
    public void isReady()
    {
        bool ret = ATInterstitialAd.Instance.hasInterstitialAdReady(interstitalId);

        Print.Log("Developer isReady interstitial...." + ret);

        string status = ATInterstitialAd.Instance.checkAdStatus(interstitalId);

        Print.Log("Developer checkAdStatus interstitial...." + status);
    }

    //触发展示插屏广告单元
    public void showInterstitialAd()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // The splash flag is cleared only when an ad is really shown; InterstitalCallback's close
        // and failed-to-show handlers call SetisTimeToShowSplashTrue to restore it.
        if (ATInterstitialAd.Instance.hasInterstitialAdReady(interstitalId))
        {
            MonoSingleton<ModuleManager>.Instance.splashTimerMgr.SetisTimeToShowSplash(false);
            Print.Log("--------showInterstitialAd  成功");
            try
            {
                ATInterstitialAd.Instance.showInterstitialAd(interstitalId);
            }
            catch (System.Exception)
            {
                throw;
            }
           
        }
        else
        {
            Print.Log("--------showInterstitialAd  失败");
            // With no ad ready, the reload is handed to eventManager.AddEvent and goes through
            // baseAdv, while InterstitalFail is dispatched directly, so the caller hears of the
            // failure even though nothing was shown.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.baseAdv.LoadInters();
            });
            MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
        }
    }

    //激励视频
    private ATRewardedVideo rewardedVideo;

    static ATCallbackListener callbackListener;

    private void loadVideo()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        // callbackListener is static, so the rewarded-video listener is made and registered once,
        // on the first load that gets past isOpenAdv.
        if (callbackListener == null)
        {
            callbackListener = new ATCallbackListener();
            Print.Log("Developer init video....placementId:" + rewardVideoId);
            ATRewardedVideo.Instance.setListener(callbackListener);

        }
        // 将 key-value 添加到SDK中，到广告事件回调的callbackInfo回传回来到
        // 代表ATCallbackListener类中那六个回调函数的参数中,如果没有额外数
        // 据可以不调用该代码
        ATSDKAPI.setCustomDataForPlacementID(
                    new Dictionary<string, string>() { { "placement_custom_key", "placement_custom" } },
                    rewardVideoId);

        //加载广告时传入
        Dictionary<string, string> resource = new Dictionary<string, string>();
        // Every load sends the same fixed UserId and UserExtraData values.
        resource.Add("UserId", "test_user_id");
        resource.Add("UserExtraData", "test_user_extra_data");

        // Unlike loadInterstitialAd, there is no hasAdReady check here, so every call requests a
        // load.
        ATRewardedVideo.Instance.loadVideoAd(rewardVideoId, resource);
    }

    public void showVideo()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        if (ATRewardedVideo.Instance.hasAdReady(rewardVideoId))
        {
            // Same splash guard as the interstitial; it is lifted again after a delay in onReward,
            // or when the video closes unrewarded or fails to play.
            MonoSingleton<ModuleManager>.Instance.splashTimerMgr.SetisTimeToShowSplash(false);
            Print.Log("Developer show video....");
            Print.Log("Developer show video....成功");
            ATRewardedVideo.Instance.showAd(rewardVideoId);

        }
        else
        {
            Print.Log("Developer show video....失败");
            // The failure is dispatched at once and the reload is called directly through baseAdv,
            // not through eventManager as in the interstitial path.
            MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.RewardFail);
            MonoSingleton<ModuleManager>.Instance.baseAdv.LoadVideo();
        }
    }

    public void isVideoReady()
    {
        // Diagnostic only: logs the rewarded video's readiness and status and returns nothing.
        bool ret = ATRewardedVideo.Instance.hasAdReady(rewardVideoId);

        Print.Log("Developer isReady video...." + ret);

        string status = ATRewardedVideo.Instance.checkAdStatus(rewardVideoId);

        Print.Log("Developer checkAdStatus video...." + status);
    }

    public void cleanad()
    {
        // Does nothing besides the log line.
        Print.Log("Developer cleanad ....");
    }



    //信息流
    //信息流的清理、更多的关于信息流的私有变量定义放在ATManager类中。
    private static ATNativeCallbackListener nativeCallbackListener;


    public void loadNative()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        Debug.Log("Developer load native, placementId = ");
        // nativeCallbackListener is static, so the native listener is registered once, on the
        // first gated load.
        if (nativeCallbackListener == null)
        {
            nativeCallbackListener = new ATNativeCallbackListener();
            ATNativeAd.Instance.setListener(nativeCallbackListener);
        }
        Dictionary<string, object> localInfo = new Dictionary<string, object>();
        // The load request asks for a native ad the size of the whole screen.
        ATSize adSize = new ATSize(Screen.width, Screen.height);

        localInfo.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, adSize);
        ATNativeAd.Instance.loadNativeAd("", localInfo);
    }

    public void cleanNativeView()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        Print.Log("Developer cleanView native....");

        // Removes the view that showNative last stored in ATManager.anyThinkNativeAdView.
        ATNativeAd.Instance.cleanAdView("", ATManager.anyThinkNativeAdView);
    }

    public void nativeIsReady()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }

        bool ret = ATNativeAd.Instance.hasAdReady("");
        Print.Log("Developer isAdReady native....:" + ret);
    }

    public void showNative()
    {
        if (!MonoSingleton<AdvManager>.Instance.isOpenAdv)
        {
            return;
        }
        string status = ATNativeAd.Instance.checkAdStatus("");
        Print.Log("Developer checkAdStatus native...." + status);
        // With nothing ready, this starts a load and returns; onAdLoaded only logs, so the ad
        // appears only on a later ShowNative call.
        if (!ATNativeAd.Instance.hasAdReady(""))
        {
            loadNative();
            return;
        }
        Debug.Log("Developer show native....");
        ATNativeConfig config = new ATNativeConfig();
        string bkgColor = "#ffffff";
        string textColor = "#000000";

        //parent，用于渲染的视图，其他子物体无法越界
        int parentWidth = Screen.width;
        // The container spans the full width, is 75% of the width high and sits 20 pixels above
        // the bottom: on 1080x1920 the height is 810 and the top is 1920 - 810 - 20 = 1090.
        int parentHeight = (int)(Screen.width * 0.75f);
        int parentLeft = 0;
        int parentTop = Screen.height - parentHeight - 20;
        int orientation = 0;
        config.parentProperty = new ATNativeItemProperty(parentLeft, parentTop, parentWidth, parentHeight, bkgColor, textColor, orientation);

        //main img，此属性对应image广告中的主图内容
        parentLeft = 0;
        // The same locals are reused for the main image, now full screen at 0,0; parentProperty
        // was already built from the earlier values, so reusing them does not change it.
        parentTop = 0;
        parentWidth = Screen.width;
        parentHeight = Screen.height;
        orientation = 0;//不做设置
        config.mainImageProperty = new ATNativeItemProperty(parentLeft, parentTop, parentWidth, parentHeight, bkgColor, textColor, orientation);
        ATNativeAdView nav = new ATNativeAdView(config);
        // Stored in ATManager so that cleanNativeView can remove it later; each show overwrites
        // the reference to the previous view.
        ATManager.anyThinkNativeAdView = nav;

        Print.Log("Developer renderAdToScene--->");
        ATNativeAd.Instance.renderAdToScene("", nav);
    }

    private class InitListener : ATSDKInitListener
    {
        public void initSuccess()
        {
            Print.Log("Developer Develop callback SDK initSuccess");
            // The first loads are scheduled through timeManager with a delay value of 1000, not
            // run inside the callback, and are all skipped if advManager.isOpenAdv is false when
            // the task runs.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                if (MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv)
                {
                    MonoSingleton<ModuleManager>.Instance.advManager.LoadBanner();
                    MonoSingleton<ModuleManager>.Instance.advManager.LoadVideo();
                    MonoSingleton<ModuleManager>.Instance.advManager.LoadInters();
                }
            }), 1000L);
        }

        public void initFail(string msg)
        {
            Print.Log("Developer callback SDK initFail:" + msg);
        }
    }

    private class GetLocationListener : ATGetUserLocationListener
    {
        public void didGetUserLocation(int location)
        {
            Print.Log("Developer callback didGetUserLocation(): " + location);
            // The consent dialog opens only for users in the EU whose GDPR level is still UNKNOWN,
            // so a user who has already chosen is not asked again.
            if (location == ATSDKAPI.kATUserLocationInEU && ATSDKAPI.getGDPRLevel() == ATSDKAPI.UNKNOWN)
            {
                ATSDKAPI.showGDPRAuth();
            }
        }
    }

    private class BannerCallback : ATBannerAdListener
    {
        public void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdAutoRefresh :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdAutoRefreshFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onAdAutoRefreshFail : " + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdClick :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdClose(string placementId)
        {
            Print.Log("Developer callback onAdClose :" + placementId);
        }

        public void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdCloseButtonTapped :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
            // The close button hides the banner through advManager rather than removing it with
            // removeBannerAd.
            MonoSingleton<ModuleManager>.Instance.advManager.HideBanner();
        }

        public void onAdImpress(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdImpress :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdLoad(string placementId)
        {
            Print.Log("Developer callback onAdLoad :" + placementId);
        }

        public void onAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onAdLoadFail : : " + placementId + "--code:" + code + "--msg:" + message);
        }
    }

    private class InterstitalCallback : ATInterstitialAdListener
    {
        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdClick :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            // Closing the interstitial is reported as success; it is queued through eventManager
            // like the other callbacks, and lifts the splash guard as a reward does.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstialSuccess);
                MonoSingleton<ModuleManager>.Instance.splashTimerMgr.SetisTimeToShowSplashTrue();
            });
            Print.Log("关闭插屏广告");
            Print.Log("Developer callback onInterstitialAdClose :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdEndPlayingVideo :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
            Print.Log("Developer callback onInterstitialAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdLoad(string placementId)
        {
            Print.Log("Developer callback onInterstitialAdLoad :" + placementId);
        }

        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onInterstitialAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
            // The failure is dispatched directly, and one new load is queued through eventManager
            // for each failure; there is no retry count.
            MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.baseAdv.LoadInters();
            });
        }

        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdShow :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdStartPlayingVideo :" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdFailedToShow(string placementId)
        {
            Print.Log("Developer callback onInterstitialAdFailedToShow :" + placementId);
            // Dispatches the failure and restores the splash flag that showInterstitialAd cleared;
            // the flag turns true only after SplashTimerMgr's two-second Invoke.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
                MonoSingleton<ModuleManager>.Instance.splashTimerMgr.SetisTimeToShowSplashTrue();
            });
        }
    }

    private class ATCallbackListener : ATRewardedVideoListener
    {
        public void onRewardedVideoAdLoaded(string placementId)
        {
            Print.Log("Developer onRewardedVideoAdLoaded------");
        }

        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
            // Each load failure queues one reload through baseAdv, with no limit on attempts.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.baseAdv.LoadVideo();
            });
        }

        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardedVideoAdPlayStart------->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardedVideoAdPlayEnd------->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {
            Print.Log("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
            // A playback failure reports RewardFail, starts a fresh load and restores the splash
            // flag, all in one AddEvent callback.
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.RewardFail);
                MonoSingleton<ModuleManager>.Instance.baseAdv.LoadVideo();
                MonoSingleton<ModuleManager>.Instance.splashTimerMgr.SetisTimeToShowSplashTrue();
            });
        }

        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            Print.Log("奖励视频关闭");
            Print.Log("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
            // Closed before the reward: onReward will not lift the splash guard, so this does.
            if (!isReward)
            {
                MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
                {
                    MonoSingleton<ModuleManager>.Instance.splashTimerMgr.SetisTimeToShowSplashTrue();
                });
            }
        }

        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardVideoAdPlayClicked------->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        /// <summary>
        /// The reward callback lifts the splash guard; a close without a reward lifts it in
        /// onRewardedVideoAdPlayClosed.
        /// </summary>
        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.adEvent.Dispatch(AdEventId.RewardSucccess);
                // Starts loading the next video right after the reward, since this show used up
                // the ready one.
                MonoSingleton<ModuleManager>.Instance.baseAdv.LoadVideo();
                MonoSingleton<ModuleManager>.Instance.splashTimerMgr.SetisTimeToShowSplashTrue();
            });
            Print.Log("Developer onReward------->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }
    }

    private class ATNativeCallbackListener : ATNativeAdListener
    {
        public void onAdLoaded(string placementId)
        {
            Print.Log("Developer onAdLoaded------:" + placementId);
        }

        public void onAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer onAdLoadFail------:" + placementId + "--code:" + code + "--msg:" + message);
            MonoSingleton<ModuleManager>.Instance.eventManager.AddEvent(() =>
            {
                // Native load failures reload through eventManager, the same way as the other ad
                // types.
                MonoSingleton<ModuleManager>.Instance.baseAdv.LoadNative();
            });
        }

        public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdImpressed------:" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
            // Each impression starts loading the next native ad at once, calling advManager
            // directly rather than through eventManager.
            MonoSingleton<ModuleManager>.Instance.advManager.LoadNative();
        }

        public void onAdClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdClicked------:" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdVideoStart(string placementId)
        {
            Print.Log("Developer onAdVideoStart------:" + placementId);
        }

        public void onAdVideoEnd(string placementId)
        {
            Print.Log("Developer onAdVideoEnd------:" + placementId);
        }

        public void onAdVideoProgress(string placementId, int progress)
        {
            Print.Log("Developer onAdVideoProgress------:" + placementId);
        }

        public void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdCloseButtonClicked------:" + placementId + "->" + JsonMapper.ToJson(callbackInfo.toDictionary()));
            // The close button removes the rendered view through advManager, which ends in
            // cleanNativeView.
            MonoSingleton<ModuleManager>.Instance.advManager.CleanNativeView();
        }
    }
}
