/*
 * Declares one ad-provider contract: an init call, then load and show calls for banner,
 * interstitial, video and native ads, plus banner hide and redisplay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public interface BaseAdv
{
    void Init();
    void LoadBanner();
    void ShowBanner();
    void HideBanner();
    void ReShowBanner();
    void LoadInters();
    void ShowInters();
    void LoadVideo();
    void ShowVideo();

    void LoadNative();
    void CleanNativeView();
    /// <summary>
    /// 展示原生广告
    /// </summary>
    void ShowNative();

    /// <summary>
    /// 点击广告后跳转
    /// </summary>
    void ClickNative();

    void GotoSplashActivity();
}
