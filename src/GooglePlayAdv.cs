/*
 * A BaseAdv implementation whose ad calls do nothing. Only its event methods act, dispatching
 * reward and interstitial results on adEvent.
 */
using UnityEngine;
using LitJson;

public class GooglePlayAdv : MonoSingleton<GooglePlayAdv>, BaseAdv
{
    private AndroidJavaObject _ajc;

    void Awake()
    {
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }

    public void ReShowBanner()
    {
    }

    public void Init()
    {
    }

    public void LoadBanner()
    {
    }

    public void LoadNative()
    {
    }

    public void CleanNativeView()
    {
    }

    public void ShowNative()
    {
    }

    public void ClickNative()
    {
    }

    public void LoadVideo()
    {

    }

    public void LoadInters()
    {

    }

    public void ShowInters()
    {
    }

    public void InterstitialCloseAction(string str)
    {
    }

    public void GotoSplashActivity()
    {
    }

    public void ShowVideo()
    {
        // No ad is shown here. After a delay of 200, RewardSucccess is dispatched, so reward
        // handlers still run as if a video had finished.
        ModuleManager.Instance.timeManager.AddSchedule(() => {
            ModuleManager.Instance.adEvent.Dispatch(AdEventId.RewardSucccess);
        }, 200);
    }

    /// <summary>
    /// These result methods ignore their string argument and each maps to one adEvent id.
    /// RewardFail leads to AdvManager's no-ad tip.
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

}
