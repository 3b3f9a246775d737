/*
 * A settings window for theme and font size. Theme buttons and the slider both store themeId, save
 * game data and apply the theme through ThemeManager, and each theme button also moves the slider
 * to match. Font buttons pass an index to ChangeFontItemManager. Closing by the button or by
 * disabling clears StaticConstVariable.isOpenTheme.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Game.View;

public class ThemeWindow : BaseWindow
{
    private Slider Slider;

    public ThemeWindow()
    {
        this.selfType = WindowType.ThemeWindow;
        this.scenesType = ScenesType.Tips;
        this.resident = true;
        this.resName = "ThemeWindow/" + "ThemeWindow";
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

        StaticConstVariable.isOpenTheme = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Plays the opening animation on the BG child each time the window is enabled.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "BG"), null);
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (int i = 0; i < this.buttonList.Length; i++)
        {
            // Buttons are matched by exact GameObject name, including "Midumn", and a button whose
            // name matches no case gets no listener.
            switch (this.buttonList[i].name)
            {
                //主题颜色
                case "Light":
                    this.buttonList[i].onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameData.themeId = 0;
                        ModuleManager.Instance.gameDataMgr.Write(true);
                        SingletonMono<ThemeManager>.Instance.SetTheme(StaticConstVariable.gameData.themeId);
                        // Setting the slider raises its onValueChanged when the value differs, so
                        // the slider listener saves and applies the same theme once more.
                        Slider.value = StaticConstVariable.gameData.themeId;

                    });
                    break;
                case "Middle":
                    this.buttonList[i].onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameData.themeId = 1;
                        ModuleManager.Instance.gameDataMgr.Write(true);
                        SingletonMono<ThemeManager>.Instance.SetTheme(StaticConstVariable.gameData.themeId);
                        Slider.value = StaticConstVariable.gameData.themeId;
                    });
                    break;
                case "Dark":
                    this.buttonList[i].onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameData.themeId = 2;
                        ModuleManager.Instance.gameDataMgr.Write(true);
                        SingletonMono<ThemeManager>.Instance.SetTheme(StaticConstVariable.gameData.themeId);
                        Slider.value = StaticConstVariable.gameData.themeId;
                    }); break;

                //字体大小
                case "Small":
                    this.buttonList[i].onClick.AddListener(() =>
                    {
                        // Index 0, 1 or 2 selects the ChangeFontItemCtrl child in that position,
                        // and that child saves its own size.
                        SingletonMono<ChangeFontItemManager>.Instance.ChangeFontSize(0);
                    });

                    break;

                case "Midumn":
                    this.buttonList[i].onClick.AddListener(() =>
                    {
                        SingletonMono<ChangeFontItemManager>.Instance.ChangeFontSize(1);
                    });

                    break;

                case "Big":
                    this.buttonList[i].onClick.AddListener(() =>
                    {
                        SingletonMono<ChangeFontItemManager>.Instance.ChangeFontSize(2);
                    });

                    break;

                //关闭
                case "QuitBtn":
                    this.buttonList[i].onClick.AddListener(() =>
                    {
                        CloseMyself();

                        StaticConstVariable.isOpenTheme = false;
                    });
                    break;
            }
        }

        // Slider is looked up after the button loop. The button handlers above read the field only
        // when clicked, by which point it is set.
        Slider = Helper.TransformHelper.FindChildByName(transform, "Slider").GetComponent<Slider>();
        Slider.onValueChanged.AddListener((value) =>
        {
            // The float is truncated to an int, so 1.0 gives themeId 1 and any value between whole
            // numbers rounds down.
            StaticConstVariable.gameData.themeId = (int)value;
            ModuleManager.Instance.gameDataMgr.Write(true);
            SingletonMono<ThemeManager>.Instance.SetTheme(StaticConstVariable.gameData.themeId);
        });

        // Syncs the slider to the saved theme. If this changes its value, the listener just added
        // fires and writes the game data again.
        Slider.value = StaticConstVariable.gameData.themeId;

    }
}
