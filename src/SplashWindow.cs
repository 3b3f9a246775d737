/*
 * Shows a splash screen that fills a progress bar over three seconds, cycles a loading caption
 * while it fills and closes itself when full. Shortly after it opens, the privacy window is shown
 * if ReadPrivacy was never stored, and then the home window is opened.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using Game.View;

public class SplashWindow : BaseWindow
{
    private Image Progress;
    private Text LoadingText;

    /// <summary>
    /// Cached so the caption loop reuses one wait object instead of allocating one per step.
    /// </summary>
    readonly WaitForSeconds wait = new WaitForSeconds(0.1f);

    public SplashWindow()
    {
        this.selfType = WindowType.SplashWindow;
        this.scenesType = ScenesType.Tips;
        this.resident = false;
        this.resName = "SplashWindow/" + "SplashWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        Init();
    }

    void Init()
    {
        LoadingText = Helper.TransformHelper.FindChildByName(transform, "LoadingText").GetComponent<Text>();
        Progress = Helper.TransformHelper.FindChildByName(transform, "Progress").GetComponent<Image>();
        Progress.fillAmount = 0;
        // DOFillAmount is a DOTween tween, and its onComplete closes the window once the bar
        // reaches 1.
        Progress.DOFillAmount(1, 3).onComplete = () =>
        {
            CloseMyself();
        };
        // Runs on monoMgr rather than on this window, and ends on its own once fillAmount reaches
        // 1.
        ModuleManager.Instance.monoMgr.StartCoroutine(Load());

        ModuleManager.Instance.timeManager.AddSchedule(() =>
        {
            if (!PlayerPrefs.HasKey("ReadPrivacy"))
                ModuleManager.Instance.windowManager.OpenWindow(WindowType.PrivacyWindow);

            ModuleManager.Instance.windowManager.OpenWindow(WindowType.HomeWindow);
        }, 200);
    }

    IEnumerator Load()
    {
        string[] strs;

        if (ModuleManager.Instance.localizationManager.language == 0)
            strs = new string[3] { "加载中.", "加载中..", "加载中..." };
        else
            strs = new string[3] { "Loading.", "Loading..", "Loading..." };

        var index = 0;

        while (Progress.fillAmount < 1)
        {
            // index % 3 cycles the dots every 0.1 seconds: steps 0, 1, 2 and 3 show one, two,
            // three and then one dot again.
            LoadingText.text = strs[index % strs.Length];
            index++;
            yield return wait;
        }
    }
}
