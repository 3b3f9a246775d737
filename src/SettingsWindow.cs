/*
 * Binds SoundToggle and ShakeToggle to settings.isSound and settings.isShake, persisting each
 * change through settingsManager.Write() and showing the toggle's "Close" child while its flag is
 * off. The buttons close the panel, open GameSettingsWindow, start a tutorial game or open the
 * privacy URL. The suggestions text is copied from the settings once, during Init. Each enable
 * slides the panel in from x 2000 and hides the tutorial entry while the game window is visible.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsWindow : BaseWindow
{
    public SettingsWindow()
    {
        selfType = WindowType.SettingsWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "SettingsWindow/SettingsWindow";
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
        // Resetting x to 2000 on each enable keeps the GotoCenter move starting from the same
        // offset every time the panel is shown.
        transform.localPosition = new Vector3(2000, transform.localPosition.y, transform.localPosition.z);
        ModuleManager.Instance.animationManager.GotoCenter(transform, 0.3f);
        // The GetWindow result is used directly, so a GameWindow entry must exist in the window
        // manager whenever this panel is enabled, even while that window is hidden.
        BaseWindow gameWindow = ModuleManager.Instance.windowManager.GetWindow(WindowType.GameWindow);
        // PlaySettingsBG is both a button and this child. It stays active only while GameWindow is
        // not visible, so the tutorial can be started from the menus but not on top of a running
        // game.
        TransformHelper.FindChildByName(transform, "PlaySettingsBG").gameObject.SetActive(!gameWindow.IsVisible());
    }
    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "BackBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                    });
                    break;
                case "GameSettingsBG":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameSettingsWindow);
                    });
                    break;
                case "PlaySettingsBG":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        // gameMode is set before the open call, so it already reads Totorial when
                        // GameWindow is opened.
                        StaticConstVariable.gameMode = GameMode.Totorial;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                    });
                    break;
                case "PrivacyBG":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        Application.OpenURL(StaticConstVariable.settings.privacy);
                    });
                    break;
            }
        }

        Init();
    }

    private void Init()
    {
        Toggle SoundToggle = TransformHelper.FindChildByName(transform, "SoundToggle").GetComponent<Toggle>();
        Toggle ShakeToggle = TransformHelper.FindChildByName(transform, "ShakeToggle").GetComponent<Toggle>();

        // Both listeners are added before the isOn assignments below; an assignment that changes
        // the value fires its listener, which writes the settings again with the same value.
        SoundToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isSound = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isSound)
            {
                TransformHelper.FindChildByName(SoundToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(SoundToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        ShakeToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isShake = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isShake)
            {
                TransformHelper.FindChildByName(ShakeToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(ShakeToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        // The Close child is set directly as well, because an isOn assignment fires no event when
        // the toggle already matches the stored flag.
        if (StaticConstVariable.settings.isSound)
        {
            TransformHelper.FindChildByName(SoundToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(SoundToggle.transform, "Close").gameObject.SetActive(true);
        }
        SoundToggle.isOn = StaticConstVariable.settings.isSound;


        if (StaticConstVariable.settings.isShake)
        {
            TransformHelper.FindChildByName(ShakeToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(ShakeToggle.transform, "Close").gameObject.SetActive(true);
        }
        ShakeToggle.isOn = StaticConstVariable.settings.isShake;

        // Copied once per Init, so later changes to settings.suggestions are not shown until Init
        // runs again.
        TransformHelper.FindChildByName(transform, "SuggestionText").GetComponent<Text>().text = StaticConstVariable.settings.suggestions;
    }
}
