/*
 * Shows the popup that follows a lost game and offers three ways on: replay the same puzzle, watch
 * a rewarded video to move to the next level, or go home. When its buttons are registered it fills
 * in difficulty, level and elapsed time from shared static state and the game window's data. At
 * the same point it schedules cancelling the running game and deleting its save file. In challenge
 * mode that file is named after the challenge date; in level mode it is the difficulty and level
 * joined by an underscore. The background sprite follows the current theme through a ChangeTheme
 * listener, which is removed when the window is disabled.
 */
using DG.Tweening;
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class FailWindow : BaseWindow
{
    /// <summary>
    /// Set in OnEnable and fetched again inside the reward callback, so the callback uses whichever
    /// level-select window the manager returns when the reward arrives.
    /// </summary>
    SelectLevelWindow selectLevelWindow;
    public FailWindow()
    {
        selfType = WindowType.FailWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "PopupWIndow/FailWindow";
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
        // Pairs with the AddEventListener at the end of RegisterUIEvent, so a hidden popup stops
        // swapping its background on theme changes.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.ChangeTheme, changeTheme);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
        // GameDataWindow is opened together with this popup. The level-select window is looked up
        // so the Next flow can reach its scroll view.
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
        selectLevelWindow = (SelectLevelWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SelectLevelWindow);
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
                    // Closes this popup, the data window and the game window first. After a delay
                    // of 10 it deletes the current puzzle's save and reopens GameWindow, so the
                    // reopened game finds no save for this puzzle.
                    buttonList[i].onClick.AddListener(() =>
                    {
                        CloseMyself();
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        
                        ModuleManager.Instance.timeManager.AddSchedule(()=> {
                            string file = "";
                            // Builds the save name the same way as the cleanup scheduled in
                            // RegisterUIEvent: the challenge date, or for example
                            // "<difficulty>_15" when selectLevel is 15.
                            switch (StaticConstVariable.gameMode)
                            {
                                case GameMode.Chanllenge:
                                    file = StaticConstVariable.challengeDateTime;
                                    break;
                                case GameMode.SelectLevel:
                                    file = StaticConstVariable.difficulty + "_" + StaticConstVariable.selectLevel;
                                    break;
                            }
                            ModuleManager.Instance.iOManager.DeleteFile(file);
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);

                        }, 10);
                    });
                    break;
                case "NextBtn":
                    // The rewarded video is started first. The RewardSucccess listeners are
                    // removed by id before this window's handler is added, the same pattern every
                    // rewarded button in these windows follows.
                    buttonList[i].onClick.AddListener(() => {
                        ModuleManager.Instance.advManager.ShowVideo();
                        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (string value) =>
                        {
                            selectLevelWindow = (SelectLevelWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SelectLevelWindow);
                            // Unlocks the next level only when it is the one the scroll view
                            // reports as ad-locked. For example, losing level 7 while GetLockAD()
                            // returns 8 unlocks level 8; any other value leaves the locks
                            // unchanged before the list refreshes.
                            if (selectLevelWindow.GetSelectLevelScrollView().GetLockAD() == StaticConstVariable.selectLevel + 1)
                            {
                                selectLevelWindow.GetSelectLevelScrollView().UnlockNextLevel(StaticConstVariable.selectLevel + 1);
                            }
                            selectLevelWindow.GetSelectLevelScrollView().UpdateList();
                            // selectLevel is advanced before GameWindow is reopened after a delay
                            // of 20, so the new game opens on the following level.
                            StaticConstVariable.selectLevel++;
                            CloseMyself();
                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                            ModuleManager.Instance.timeManager.AddSchedule(() => {
                                ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                            }, 20);
                            // The daily reward counter is incremented and saved before its new
                            // value is sent as the times field of the analytics event.
                            StaticConstVariable.rewardCoin.uploadRewardCount++;
                            ModuleManager.Instance.rewardCoinManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>{
                                {"scene","解锁下一关" },
                                {"adid","YOUR_AD_PLACEMENT_ID" },
                                { "times",StaticConstVariable.rewardCoin.uploadRewardCount.ToString()}
                            };
                            ModuleManager.Instance.uploadEventManager.UploadEvent("ct_rewarded_video_scenes", dic);
                        });
                    });
                    break;
                case "HomeBtn":
                    // Closes the game, data and fail windows. GameDataWindow is reopened only for
                    // the Index or Me home types, and the banner is hidden in every case.
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                        CloseMyself();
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
        // Challenge mode has no level progression, so the Next button and the difficulty and level
        // panels are hidden and the challenge date is shown instead.
        if (StaticConstVariable.gameMode == GameMode.Chanllenge)
        {
            transform.FindChildByName("NextBtn").gameObject.SetActive(false);
            transform.FindChildByName("DifficultyBG").gameObject.SetActive(false);
            transform.FindChildByName("LevelBG").gameObject.SetActive(false);
            transform.FindChildByName("Date").GetComponent<Text>().text = StaticConstVariable.challengeDateTime;
            // After a delay of 10 the running game is cancelled and the challenge's save deleted,
            // so no save for the lost puzzle remains on disk.
            ModuleManager.Instance.timeManager.AddSchedule(() => {
                GameWindowManager.Instance.Cancel();
                string file = StaticConstVariable.challengeDateTime;
                ModuleManager.Instance.iOManager.DeleteFile(file);
            }, 10);
        }
        else if (StaticConstVariable.gameMode == GameMode.SelectLevel)
        {
            // Level mode hides the date panel and cleans up the file named difficulty, underscore,
            // level.
            transform.FindChildByName("DateBG").gameObject.SetActive(false);
            ModuleManager.Instance.timeManager.AddSchedule(() => {
                GameWindowManager.Instance.Cancel();
                string file = StaticConstVariable.difficulty + "_" + StaticConstVariable.selectLevel;
                ModuleManager.Instance.iOManager.DeleteFile(file);
            }, 10);
        }
        transform.FindChildByName("Difficulty").GetComponent<Text>().text = ParseDifficult.ParseDifficulty();
        transform.FindChildByName("Level").GetComponent<Text>().text = StaticConstVariable.selectLevel.ToString();
        transform.FindChildByName("Time").GetComponent<Text>().text = ParseDifficult.GetTime(GameWindowManager.Instance.gameWindowData.time);
        // The listener handles later theme switches, and the direct call applies the current theme
        // right away.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme, changeTheme);
        changeTheme("");
        // With ads switched off the Next button is hidden in every mode, since its whole flow runs
        // through a rewarded video.
        if (!ModuleManager.Instance.advManager.isOpenAdv)
        {
            transform.FindChildByName("NextBtn").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the sprite named BG_ followed by the theme type from the VictoryWindow resource group;
    /// for example, theme type X gives BG_X.
    /// </summary>
    private void changeTheme(string value) {
        transform.FindChildByName("BG").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite(WindowType.VictoryWindow.ToString(), "BG_" + ThemeManager.Instance.themeType);
    }
}
