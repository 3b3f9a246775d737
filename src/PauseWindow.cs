/*
 * Pauses a running game: the popup comes to the front, freezes Unity's time scale after its open
 * animation, and shows the current difficulty, level, elapsed time and mistakes. Every button sets
 * the time scale back to 1 before closing the popup, so the game never stays frozen after it is
 * gone. Continue simply resumes. Restart deletes the level save and reopens the game window after
 * a delay. Home closes the game and returns to the home screens.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PauseWindow : BaseWindow
{
    public PauseWindow()
    {
        selfType = WindowType.PauseWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PopupWIndow/PauseWindow";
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
        transform.SetAsLastSibling();
        // Time scale is set to 0 only after the open animation's callback, since freezing earlier
        // could stall the animation, and only if no button has closed the window meanwhile.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"),()=> { if (IsVisible()) Time.timeScale = 0; });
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
                case "ContinueGameBtn":
                    buttonList[i].onClick.AddListener(() => {
                        // Normal speed is restored first so the game runs again as soon as the
                        // popup closes.
                        Time.timeScale = 1;
                        CloseMyself();
                    });
                    break;
                case "ReGameBtn":
                    buttonList[i].onClick.AddListener(()=> {
                        Time.timeScale = 1;
                        CloseMyself();
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        // After a delay of 20, the save named difficulty, underscore, level is
                        // deleted and GameWindow reopened. This name is used in every game mode,
                        // including challenge mode.
                        ModuleManager.Instance.timeManager.AddSchedule(()=> {
                            Print.Log("---------------ReGameBtn");
                            string file = StaticConstVariable.difficulty + "_" + StaticConstVariable.selectLevel;
                            ModuleManager.Instance.iOManager.DeleteFile(file);
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        }, 20);
                    });
                    break;
                case "HomeBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Time.timeScale = 1;
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        CloseMyself();
                        // Only GameWindow is closed before this check. GameDataWindow is opened
                        // for the Index or Me home types.
                        if (StaticConstVariable.homeType == HomeType.Index || StaticConstVariable.homeType == HomeType.Me)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
                        }
                        ModuleManager.Instance.advManager.HideBanner();
                    });
                    break;
                default:
                    break;
            }
        }

        // Labels come from the shared level state and the game window's data at registration time.
        transform.FindChildByName("Difficulty").GetComponent<Text>().text = ParseDifficult.ParseDifficulty();
        transform.FindChildByName("Level").GetComponent<Text>().text = StaticConstVariable.selectLevel.ToString();
        transform.FindChildByName("Time").GetComponent<Text>().text = ParseDifficult.GetTime(GameWindowManager.Instance.gameWindowData.time);
        // Mistakes read as made/allowed with the made count in red; for example, errorCount 2 and
        // canErrorCount 3 render as <color=#FF0000>2</color>/3.
        transform.FindChildByName("Error").GetComponent<Text>().text = string.Format("<color=#FF0000>{0}</color>/", GameWindowManager.Instance.gameWindowData.errorCount)+string.Format("{0}", GameWindowManager.Instance.gameWindowData.canErrorCount);
    }
}
