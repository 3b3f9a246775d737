/*
 * Implements BaseAdv by forwarding calls to a Java AdvManager object, always passing the string
 * "unity". Unlike VivoAdv, Awake only creates the bridge; the splash is shown when ShowSplash is
 * called. An interstitial close resets the interstitial timer. Success and failure callbacks
 * dispatch AdEventIds without a payload.
 */
using UnityEngine;


public class XiaomiAdv : MonoSingleton<XiaomiAdv>, BaseAdv
{
    /// <summary>
    /// Java bridge created in Awake. All calls in this class, including exit, go through it.
    /// </summary>
    private AndroidJavaObject _ajc;

    void Awake()
    {
        _ajc = new AndroidJavaObject("com.zalnodex.xiaomiadvnew.AdvManager");
    }

    public void ShowBanner()
    {
        _ajc.Call("showBanner", "unity");
    }

    public void HideBanner()
    {
        _ajc.Call("hideBanner", "unity");
    }

    public void Init()
    {
    }

    public void LoadBanner()
    {
    }

    public void LoadInters()
    {
    }

    public void LoadNative()
    {
        _ajc.Call("loadNative", "unity");
    }

    public void ShowNative()
    {
        _ajc.Call("showNative", "unity");
    }

    public void CleanNativeView()
    {
        _ajc.Call("hideNative", "unity");
    }

    public void ClickNative()
    {
        _ajc.Call("clickNativeAd", "unity");

    }

    public void LoadVideo()
    {
    }

    public void ShowSplash()
    {
        _ajc.Call("gotoSplashActivity", "unity");
    }

    /// <summary>
    /// Interstitials are skipped entirely while advManager.isOpenAdv is false.
    /// </summary>
    public void ShowInters()
    {
        if (!ModuleManager.Instance.advManager.isOpenAdv)
        {
            return;
        }
        _ajc.Call("showInterstitial", "unity");
    }

    // 插屏回调
    public void InterstitialCloseAction(string str)
    {
        ModuleManager.Instance.interstialTimerMgr.ResetTimer();
    }

    public void ShowVideo()
    {
        _ajc.Call("showVideo", "unity");
    }

    /// <summary>
    /// The string argument is ignored, and handlers receive a null payload.
    /// </summary>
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

    public void ReShowBanner()
    {
        _ajc.Call("showBanner", "unity");
    }

    /// <summary>
    /// Each back press asks the Java side to exit the game.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _ajc.Call("exitGame", "unity");
        }
    }

    /// <summary>
    /// Forwards a permission request to the Java side.
    /// </summary>
    public void RequestPermission()
    {
        _ajc.Call("requestPermission", "unity");
    }

    public void GotoSplashActivity()
    {
    }
}
