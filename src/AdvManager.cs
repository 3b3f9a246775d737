/*
 * Fetches a remote config that decides whether ads are enabled, then passes banner, interstitial,
 * video and native ad calls to the BaseAdv implementation supplied by ModuleManager. Awake posts
 * the config request, and its callback sets isOpenAdv. Once the privacy key exists, the callback
 * also schedules the upload manager and then the advManager Init. Init stores baseAdv, and until
 * it runs every forwarding method returns without doing anything. The native title and image
 * callbacks fill tittle and nativeTexture for other code to read.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AdvManager : MonoSingleton<AdvManager>
{

    /// <summary>
    /// Lets ShowBanner take the first-show path once and the re-show path on every later call.
    /// </summary>
    private bool isFirst = true;
    private BaseAdv baseAdv;
    /// <summary>
    /// OppoAdv.ShowInters reads this and skips interstitials while it is false.
    /// </summary>
    public bool isOpenAdv = false;
    public string tittle;
    public Texture2D nativeTexture;

    string configAK = "YOUR_CONFIG_APP_KEY";

    void Awake()
    {

        // The reply is parsed as JSON holding data.adSign and data.status. Only when both read as
        // the string "0" is isOpenAdv set true; any other pair sets it false.
        PostIsOpenAdv((string content) => {
            Print.Log("content  " + content);
            JsonData dataJson = JsonMapper.ToObject(content);
            string adSign = dataJson["data"]["adSign"].ToString();
            string status = dataJson["data"]["status"].ToString();

            if (adSign == "0" && status == "0")
            {
                isOpenAdv = true;
                // Both branches schedule the same two calls. Without a stored ReadPrivacy key
                // neither is scheduled here, so ads are not initialised from this path. The upload
                // manager's delay of 500 is shorter than Init's 1000, so it starts first.
                if (PlayerPrefs.HasKey("ReadPrivacy"))
                {
                    ModuleManager.Instance.timeManager.AddSchedule(() => {
                        ModuleManager.Instance.uploadEventManager.Init();
                    }, 500);

                    ModuleManager.Instance.timeManager.AddSchedule(() => {
                        ModuleManager.Instance.advManager.Init();
                    }, 1000);
                }

                return;
            }
            else
            {

                isOpenAdv = false;
                if (PlayerPrefs.HasKey("ReadPrivacy"))
                {
                    ModuleManager.Instance.timeManager.AddSchedule(() => {
                        ModuleManager.Instance.uploadEventManager.Init();
                    }, 500);
                    ModuleManager.Instance.timeManager.AddSchedule(() => {
                        ModuleManager.Instance.advManager.Init();
                    }, 1000);
                }

            }

        });

        // Runs right after the request is started, so isOpenAdv is true until the callback
        // replaces it with the server's answer.
        isOpenAdv = true;
    }

    public void PostIsOpenAdv(Action<string> action = null)
    {
        // The body serialises as data → { ak, extras → { av, cl } }, with cl taken from the
        // build's channel id.
        Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
        Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
        Dictionary<string, System.Object> extras = new Dictionary<string, System.Object>();
        extras.Add("av", "1.0.0");
        extras.Add("cl", BuildConfig.GetChannelId());
        data.Add("ak", configAK);
        data.Add("extras", extras);
        dic.Add("data", data);

        byte[] bytes = Encoding.Default.GetBytes(ModuleManager.Instance.jsonManager.ObjectToJson(dic));

        string url = "https://config.example/api/v1/getGameConfig";

        // The response string goes unchanged to action, which Awake parses.
        StartCoroutine(ModuleManager.Instance.netWorkMamager.PostByString(url, bytes, action));

    }

    public void Init()
    {
        //监听视频播放失败
        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardFail);
        // Each id's listener is removed before it is added, so running Init again replaces the
        // handler instead of stacking a second one. A failed reward video shows a tip through
        // TipsWindow.
        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardFail, (string value) => {
            var win = (TipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow);
            win.Init("暂无广告");
        });
        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.InterstialSuccess);
        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.InterstialSuccess, (string value) => {
        });

        // The forwarding methods below reach the platform implementation only after this
        // assignment.
        baseAdv = ModuleManager.Instance.baseAdv;
        baseAdv.Init();
    }

    public void LoadBanner()
    {
        if (baseAdv == null)
            return;

        baseAdv.LoadBanner();
    }

    public void LoadInters()
    {
        if (baseAdv == null)
            return;
        baseAdv.LoadInters();
    }

    public void LoadVideo()
    {
        if (baseAdv == null)
            return;
        baseAdv.LoadVideo();
    }



    public void ShowBanner()
    {
        if (baseAdv == null)
            return;

        // isFirst is cleared only here, so the first call uses ShowBanner and each later call uses
        // ReShowBanner.
        if (isFirst)
        {
            baseAdv.ShowBanner();
            isFirst = false;
            return;
        }

        baseAdv.ReShowBanner();
    }

    public void HideBanner()
    {
        if (baseAdv == null)
            return;
        baseAdv.HideBanner();
    }

    public void ShowInters()
    {
        if (baseAdv == null)
            return;
        baseAdv.ShowInters();
    }

    public void ShowVideo()
    {
        if (baseAdv == null)
            return;

        baseAdv.ShowVideo();
    }

    public void LoadNative()
    {
        if (baseAdv == null)
            return;
        baseAdv.LoadNative();

    }

    public void CleanNativeView()
    {
        if (baseAdv == null)
            return;
        baseAdv.CleanNativeView();
    }

    public void ShowNative()
    {
        if (baseAdv == null)
            return;
        baseAdv.ShowNative();
    }

    public void ClickNative()
    {
        if (baseAdv == null)
            return;
        baseAdv.ClickNative();
    }

    public void GotoSplashActivity()
    {
        if (baseAdv == null)
            return;
        baseAdv.GotoSplashActivity();
    }

    public void GetNativeTittle(string tittle)
    {
        Print.Log("Nativetittle   " + tittle);
        this.tittle = tittle;
    }

    public void GetNativeAdImage(string image)
    {
        Print.Log("NativeImage   " + image);
        // The texture arrives asynchronously. Until the callback runs, nativeTexture keeps its
        // previous value, which is null before the first load.
        StartCoroutine(NetWorkMamager.LoadImageAsync(image, (Texture2D texture) => {
            this.nativeTexture = texture;
            
        }));
    }

}
