/*
 * A BaseAdv implementation that forwards each ad request to an Android Java object, passing the
 * string "unity" on every call. Awake creates that object, opens its splash activity and
 * initialises the SDK manager. The string-argument methods turn results back into adEvent
 * dispatches or reset the interstitial timer.
 */
using UnityEngine;
using LitJson;

public class OppoAdv : MonoSingleton<OppoAdv>, BaseAdv
{
    private AndroidJavaObject _ajc;

    void Awake()
    {
        _ajc = new AndroidJavaObject("com.oppo.adv.AdvManager");
        _ajc.Call("gotoSplashActivity", "unity");
        OppoLianyunSDKManager.Instance.Init();
    }

    public void ShowBanner()
    {
        _ajc.Call("showBanner", "unity");
    }

    public void HideBanner()
    {
        _ajc.Call("hideBanner", "unity");
    }

    /// <summary>
    /// Uses the same Java call as ShowBanner, so first and later shows behave alike here.
    /// </summary>
    public void ReShowBanner()
    {
        _ajc.Call("showBanner", "unity");
    }

    public void Init()
    {
        _ajc.Call("initAdv", "unity");
    }

    public void LoadBanner()
    {
        _ajc.Call("loadBanner", "unity");
    }

    public void LoadNative()
    {
    }

    public void CleanNativeView()
    {
        _ajc.Call("hideNative", "unity");
    }

    public void ShowNative()
    {
        _ajc.Call("showNative", "unity");
    }

    public void ClickNative()
    {

        _ajc.Call("clickNativeAd", "unity");
    }

    public void LoadVideo()
    {

    }

    public void LoadInters()
    {

    }

    public void ShowInters()
    {
        // Follows the remote config flag held by AdvManager. While that flag is false, the Java
        // side is never asked for an interstitial.
        if (!ModuleManager.Instance.advManager.isOpenAdv)
            return;
        _ajc.Call("showInterstitial", "unity");
    }

    public void InterstitialCloseAction(string str)
    {
        // Restarting the timer makes its ready flag false again until the next timer period ends.
        ModuleManager.Instance.interstialTimerMgr.ResetTimer();

    }

    public void GotoSplashActivity()
    {
        _ajc.Call("gotoSplashActivity", "unity");
    }

    public void ShowVideo()
    {
        _ajc.Call("showVideo", "unity");
    }

    public void VideoSuccessFunction(string str)
    {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.RewardSucccess);
    }
    public void videoFailFunction(string str)
    {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.RewardFail);
    }


    public void InterstitialSuccessFunction(string str)
    {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.InterstialSuccess);

    }
    public void InterstitiaFailFunction(string str)
    {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
    }
}
