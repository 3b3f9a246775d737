/*
 * Implements BaseAdv by forwarding calls to a Java AdvManager object, always passing the string
 * "unity". Awake creates the Java object and immediately requests the splash screen. ShowInters is
 * gated by advManager.isOpenAdv. The reward and interstitial callbacks ignore their string
 * argument and dispatch the matching AdEventId without a payload. Several load methods have empty
 * bodies.
 */
using UnityEngine;


public class VivoAdv : MonoSingleton<VivoAdv>, BaseAdv {
    /// <summary>
    /// Java bridge created in Awake. Every call other than exit goes through it.
    /// </summary>
    private AndroidJavaObject _ajc;

    void Awake() {
        // The Java class is looked up by name, so it must exist in the Android build.
        _ajc = new AndroidJavaObject("com.vivo.config.AdvManager");
        // The splash is requested as soon as this component wakes, before any other call.
        _ajc.Call("gotoSplashActivity", "unity");
    }

    public void Init()
    {
    }

    public void ShowSplash() {
        _ajc.Call("gotoSplashActivity", "unity");
    }

    public void LoadBanner() {
        _ajc.Call("loadBanner", "unity");
    }

    public void ShowBanner() {
        _ajc.Call("showBanner", "unity");
    }

    public void HideBanner() {
        _ajc.Call("hideBanner", "unity");
    }

    public void ReShowBanner() {
        _ajc.Call("showBanner", "unity");
    }

    public void LoadNative() {
    }

    public void ShowNative() {
        _ajc.Call("showNative", "unity");
    }

    public void ClickNative() {
    }

    public void CleanNativeView() {
        _ajc.Call("cleanNative", "unity");
    }

    public void LoadInters() {
    }

    /// <summary>
    /// Interstitials are skipped entirely while advManager.isOpenAdv is false.
    /// </summary>
    public void ShowInters() {
        if (!ModuleManager.Instance.advManager.isOpenAdv) {
            return;
        }
        _ajc.Call("showInterstitial", "unity");
    }

    // 插屏回调
    public void InterstitialCloseAction(string str) {
    }

    public void LoadVideo() {
    }

    public void ShowVideo() {
        _ajc.Call("showVideo", "unity");
    }

    /// <summary>
    /// The string argument is ignored, and handlers receive a null payload.
    /// </summary>
    public void VideoSuccessFunction(string str) {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.RewardSucccess);
    }

    public void videoFailFunction(string str) {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.RewardFail);
    }

    /// <summary>
    /// Handlers receive a null payload, because Dispatch(key) passes default(string).
    /// </summary>
    public void InterstitialSuccessFunction(string str) {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.InterstialSuccess);
    }

    public void InterstitiaFailFunction(string str) {
        ModuleManager.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
    }

    private void Update() {
        // Checked every frame, so each back press triggers the exit call.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape maps to the Android back key; exit goes through a separate Java object
            // instead of the ad manager, released once called.
            using (AndroidJavaObject gameCenter = new AndroidJavaObject("com.vivo.line.VivoGameCenter"))
            {
                gameCenter.Call("exitGame", "unity");
            }
        }
    }

    public void GotoSplashActivity() {
    }
}
