/*
 * Shows the result of a finished game and grants its reward. When its UI events are registered, it
 * fills the difficulty, level and time labels from the static state and GameWindowManager, and
 * subscribes to theme changes. It then picks coin and experience by game mode and difficulty,
 * records progress for level or daily-challenge play, saves the game data and later plays a coin
 * effect on GameDataWindow. OnEnable reopens GameDataWindow alongside it, OnDisable drops the
 * theme subscription, and the three buttons close the game windows before restarting, advancing or
 * going home.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 胜利窗口
/// </summary>
public class VictoryWindow : BaseWindow
{
    /// <summary>
    /// Assigned only in the SelectLevel branch, from the window manager's SelectLevelWindow, and
    /// read only within that branch.
    /// </summary>
    SelectLevelWindow selectLevelWindow;
    public VictoryWindow()
    {
        selfType = WindowType.VictoryWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "PopupWIndow/VictoryWindow";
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
        // Removes the ChangeTheme listener that RegisterUIEvent adds, so theme events stop
        // swapping sprites once the window is hidden.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.ChangeTheme, changeTheme);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"), null);
        // Closing and at once reopening GameDataWindow makes it go through its close and open
        // handling again, even when it was already open.
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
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
                case "RestartBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        // The new GameWindow is opened from a schedule with a delay of 20 rather
                        // than directly, after the close calls above have been made.
                        ModuleManager.Instance.timeManager.AddSchedule(delegate ()
                        {
                            // The key joins the difficulty enum name and the level with an
                            // underscore, so Middle at level 7 gives "Middle_7". The file stored
                            // under that key is deleted before GameWindow reopens.
                            string gameKey = StaticConstVariable.difficulty+"_"+ StaticConstVariable.selectLevel;
                            ModuleManager.Instance.iOManager.DeleteFile( gameKey);
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        }, 20);
                    });
                    break;
                case "NextBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        // The level is advanced before scheduling, so GameWindow opens with
                        // selectLevel already one higher; finishing level 4 opens level 5.
                        StaticConstVariable.selectLevel += 1;
                        ModuleManager.Instance.timeManager.AddSchedule(delegate ()
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        }, 20);
                        ModuleManager.Instance.advManager.HideBanner();
                    });
                    break;
                case "HomeBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                        CloseMyself();
                        // GameDataWindow is reopened only when homeType is Index or Me; for any
                        // other home type it stays closed.
                        if(StaticConstVariable.homeType == HomeType.Index|| StaticConstVariable.homeType == HomeType.Me)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
                        }
                    });
                    break;
            }
        }
        TransformHelper.FindChildByName(transform, "Difficulty").GetComponent<Text>().text = ParseDifficult.ParseDifficulty();
        TransformHelper.FindChildByName(transform, "Level").GetComponent<Text>().text = StaticConstVariable.selectLevel.ToString();
        TransformHelper.FindChildByName(transform, "Time").GetComponent<Text>().text = ParseDifficult.GetTime(SingletonMono<GameWindowManager>.Instance.gameWindowData.time);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme, changeTheme);
        // Called once with an empty string to apply the current theme at once; changeTheme ignores
        // its argument.
        changeTheme("");
        SingletonMono<GameWindowManager>.Instance.Cancel();
        // These defaults of 10 coins and 100 experience remain for any game mode other than
        // Chanllenge and SelectLevel, and for a SelectLevel difficulty outside the four cases
        // below.
        int coin = 10;
        int experience = 100;
        switch (StaticConstVariable.gameMode)
        {
            // A daily challenge gives 10 coins and 25 experience, hides the next, difficulty and
            // level panels, shows challengeDateTime in the Date label, records the finish date and
            // uploads the won event.
            case GameMode.Chanllenge:
                coin = 10;
                experience = 25;
                TransformHelper.FindChildByName(transform, "NextBtn").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "DifficultyBG").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "LevelBG").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "Date").GetComponent<Text>().text = StaticConstVariable.challengeDateTime;
                SingletonMono<CreateclandeManager>.Instance.AddFinishDate();
                ModuleManager.Instance.uploadEventManager.UploadEvent("ct_won_daily_times", null);
                break;
            case GameMode.SelectLevel:
                selectLevelWindow = (SelectLevelWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SelectLevelWindow);
                TransformHelper.FindChildByName(transform, "Date").gameObject.SetActive(false);

                // The finish time recorded here is the same gameWindowData.time shown in the Time
                // label.
                selectLevelWindow.GetSelectLevelScrollView().AddFinish(StaticConstVariable.selectLevel, SingletonMono<GameWindowManager>.Instance.gameWindowData.time);

                // If GetLockAD equals the next level, that level is unlocked; otherwise it is only
                // added as selected. With selectLevel 4, a GetLockAD of 5 calls
                // UnlockNextLevel(5), while a GetLockAD of 9 calls AddSelected(5).
                if (selectLevelWindow.GetSelectLevelScrollView().GetLockAD() == (StaticConstVariable.selectLevel + 1))
                {
                    selectLevelWindow.GetSelectLevelScrollView().UnlockNextLevel(StaticConstVariable.selectLevel + 1);
                }
                else
                {
                    selectLevelWindow.GetSelectLevelScrollView().AddSelected(StaticConstVariable.selectLevel + 1);
                }
                // The list is refreshed after both updates so it shows the finish and the next
                // level together, and ContinueGame is dispatched afterwards.
                selectLevelWindow.GetSelectLevelScrollView().UpdateList();
                ModuleManager.Instance.gameDataEvent.Dispatch(EventId.ContinueGame);
                switch (StaticConstVariable.difficulty)
                {
                    // The reward rises with difficulty; Difficult, for example, yields 12 coins
                    // and 35 experience.
                    case Difficulty.Simple:
                        coin = 6;
                        experience = 15;
                        break;
                    case Difficulty.Middle:
                        coin = 9;
                        experience = 25;
                        break;
                    case Difficulty.Difficult:
                        coin = 12;
                        experience = 35;
                        break;
                    case Difficulty.Master:
                        coin = 15;
                        experience = 45;
                        break;
                }
                // A second switch on the same difficulty uploads one won event per difficulty; any
                // other difficulty uploads nothing.
                switch (StaticConstVariable.difficulty)
                {
                    case Difficulty.Simple:
                        ModuleManager.Instance.uploadEventManager.UploadEvent("ct_won_easy_times", null);
                        break;
                    case Difficulty.Middle:
                        ModuleManager.Instance.uploadEventManager.UploadEvent("ct_won_normal_times", null);
                        break;
                    case Difficulty.Difficult:
                        ModuleManager.Instance.uploadEventManager.UploadEvent("ct_won_hard_times", null);
                        break;
                    case Difficulty.Master:
                        ModuleManager.Instance.uploadEventManager.UploadEvent("ct_won_expert_times", null);
                        break;
                }
                break;
        }
        // Reached in every mode: the coins go into the game data, the experience goes to the
        // player level, and Write(true) then persists the game data after both have changed.
        StaticConstVariable.gameData.coin += coin;
        ModuleManager.Instance.playerLevelManager.AddLevel(experience);
        ModuleManager.Instance.gameDataMgr.Write(true);
        TransformHelper.FindChildByName(transform, "Coin").GetComponent<Text>().text = coin.ToString();
        TransformHelper.FindChildByName(transform, "Exeprience").GetComponent<Text>().text = experience.ToString();

        // The closure captures the coin amount. After a delay of 1000 the GameDataWindow is
        // fetched and cast, so at that point the window registered under that type must be a
        // GameDataWindow or the cast throws.
        ModuleManager.Instance.timeManager.AddSchedule(delegate ()
        {
            GameDataWindow gameDataWindow = (GameDataWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.GameDataWindow);
            gameDataWindow.AddCoinEffect(coin);
        }, 1000);
    }
    private void changeTheme(string value)
    {
        // Each sprite name is a prefix plus the current theme type name, loaded from the group
        // named after VictoryWindow; a theme type X gives "BG_X", "pop_light_X" and "banner_X".
        TransformHelper.FindChildByName(transform, "BG").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite(WindowType.VictoryWindow.ToString(), "BG_" + SingletonMono<ThemeManager>.Instance.themeType.ToString());
        TransformHelper.FindChildByName(transform, "Rotate").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite(WindowType.VictoryWindow.ToString(), "pop_light_" + SingletonMono<ThemeManager>.Instance.themeType.ToString());
        TransformHelper.FindChildByName(transform, "Tittle").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite(WindowType.VictoryWindow.ToString(), "banner_" + SingletonMono<ThemeManager>.Instance.themeType.ToString());
    }
}
