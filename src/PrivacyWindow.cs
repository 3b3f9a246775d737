/*
 * Shows a consent prompt above its siblings and freezes game time once its open animation
 * completes, then waits for one of four buttons. Refusing closes the window and quits the
 * application. Agreeing restores time, records the PlayerPrefs key, closes the window and
 * schedules the event-upload and ad managers to initialize afterwards. The two other buttons open
 * the privacy and user URLs from the settings without closing anything.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
///隐私政策引导窗口
/// </summary>
public class PrivacyWindow : BaseWindow
{
    /// <summary>
    /// PlayerPrefs key that Agree writes with the string "true"; nothing in this class reads it
    /// back.
    /// </summary>
    public const string ReadPrivacy = "ReadPrivacy";
    public PrivacyWindow()
    {
        selfType = WindowType.PrivacyWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PrivacyWindow/PrivacyWindow";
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
        // Moving the transform to the last sibling makes UGUI draw it after, and so above, the
        // other children of the same parent.
        transform.SetAsLastSibling();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"), delegate ()
        {
            // Time is frozen only after the open animation ends, since a zero time scale would
            // halt that animation, and only if Agree has not closed the window meanwhile.
            if (IsVisible())
                Time.timeScale = 0;
        });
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
                case "RefuseBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.PrivacyWindow);
                        // The window is closed before Quit; in the Unity editor Application.Quit
                        // has no effect, so there the app keeps running with the prompt gone.
                        Application.Quit();
                    });
                    break;
                case "AgreeBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        // timeScale goes back to 1 first, because the open-animation callback may
                        // already have set it to 0 and closing the window does not undo that.
                        Time.timeScale = 1;
                        PlayerPrefs.SetString(ReadPrivacy, "true");
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.PrivacyWindow);
                        // Both branches queue the same two calls, uploadEventManager.Init with a
                        // delay of 500 and advManager.Init with 1000. With a scheduler that counts
                        // from now, the upload manager therefore starts first.
                        if (ModuleManager.Instance.advManager.isOpenAdv)
                        {
                            ModuleManager.Instance.timeManager.AddSchedule(delegate ()
                            {
                                ModuleManager.Instance.uploadEventManager.Init();
                            }, 500);

                            ModuleManager.Instance.timeManager.AddSchedule(delegate ()
                            {
                                ModuleManager.Instance.advManager.Init();
                            }, 1000);
                        }
                        else
                        {
                            ModuleManager.Instance.timeManager.AddSchedule(delegate ()
                            {
                                ModuleManager.Instance.uploadEventManager.Init();
                            }, 500);

                            ModuleManager.Instance.timeManager.AddSchedule(delegate ()
                            {
                                ModuleManager.Instance.advManager.Init();
                            }, 1000);
                        }
                    });
                    break;
                case "PrivacyBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        // Both link buttons only open the URL stored in the settings object and
                        // leave the window open and time frozen.
                        Application.OpenURL(StaticConstVariable.settings.privacy);
                    });
                    break;
                case "UserBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        Application.OpenURL(StaticConstVariable.settings.user);
                    });
                    break;
            }
        }
    }
}
