/*
 * Runs the in-game puzzle UI. It binds each named button in buttonList to actions on
 * GridItemManager, the window manager, the ad manager and the stored game data, and keeps the item
 * counters, timer and error labels up to date. RegisterUIEvent attaches the listeners and then
 * calls Init, which caches child UI references, subscribes ChangeData to the gameData event and
 * dispatches that event once so the counts show at once. The tips and fill-all-notes buttons spend
 * a stored count when ads are enabled, fall back to a rewarded video when that count is zero, and
 * act for free when ads are off. GameWindowManager calls AddTime every second; it advances the
 * shared elapsed time, refreshes the labels and saves the board.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.View;
using Helper;

public class GameWindow : BaseWindow
{
    //是否开启添加笔记
    public bool isOpenNote = false;

    //是否开启其他窗口 
    public bool isOpenOtherWindow = false;

    //一键笔记的数目
    private Text NoteAllCount;

    //一键笔记数目的背景
    private GameObject NoteAllCoutnBG;

    //一键笔记动态图标
    private GameObject NoteAdIcon;

    //获取提示道具的数目
    private Text TipsCount;

    //获取提示道具数目的背景
    private GameObject TipsCoutnBG;

    //获取提示道具动态图标
    private GameObject TipsAdIcon;
    //错误数
    private Text ErrorText;
    //时间
    private Text TimeText;
    //难度文本
    private Text EasyLevelText;
    
    //计时变量
    private int minute;
    private int second;

    /// <summary>
    /// Only sets the window descriptor fields; no child lookup happens here, because the UI
    /// references are resolved later in Init.
    /// </summary>
    public GameWindow()
    {
        selfType = WindowType.GameWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GameWindow/GameWindow";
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
        // Undoes the subscription made in Init, so a gameData dispatch no longer reaches
        // ChangeData and its cached Text and GameObject fields while the window is disabled.
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.RemoveEventListener(EventId.gameData,ChangeData);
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
        //注册事件
        for (int i = 0; i < buttonList.Length; i++)
        {
            // Buttons are matched by GameObject name, so renaming a button in the prefab silently
            // drops its handler through the default branch.
            switch (buttonList[i].name)
            {
                case "BackBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // The board is saved before the window closes so the current progress,
                        // time and errors persist. GameDataWindow is reopened only when the player
                        // came from the Index or Me home type.
                        SingletonMono<GameWindowManager>.Instance.Write();
                        CloseMyself();
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
                        if(StaticConstVariable.homeType==HomeType.Index||StaticConstVariable.homeType==HomeType.Me) {  
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);                            
                        }
                        MonoSingleton<ModuleManager>.Instance.advManager.HideBanner();
                    });
                    break;                
                case "NoteBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        NoteBtnClick();
                    });
                    break;
                case "TipsBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // With ads on, a stored hint is spent if one is left; otherwise a rewarded
                        // video is shown. With ads off, the hint is always free.
                        if(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv) {
                            if(StaticConstVariable.gameData.tipsCount>0) {
                                MonoSingleton<ModuleManager>.Instance.audioManger.Play_hint_placed();
                                SingletonMono<GridItemManager>.Instance.TipsBtnClick();
                                // The count drops only after the hint is placed and is then
                                // persisted. For example, tipsCount 1 places a hint and becomes 0,
                                // so the next click takes the video branch.
                                StaticConstVariable.gameData.tipsCount--;
                                MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                            }else {
                                MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                                // The handler is re-registered on every video request, after a
                                // RemoveEventListener call for the same id. AllNoteBtn uses the
                                // same RewardSucccess id, so the last button that asked for a
                                // video decides what the reward does.
                                MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                                MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess,(value)=> {
                                    // A reward grants the hint without touching tipsCount. It also
                                    // bumps uploadRewardCount, saves it and reports the new total
                                    // as "times" in the upload event.
                                    SingletonMono<GridItemManager>.Instance.TipsBtnClick();
                                    StaticConstVariable.rewardCoin.uploadRewardCount++;
                                    MonoSingleton<ModuleManager>.Instance.rewardCoinManager.Write();
                                    //动态激励广告加载观看次数埋点
                                    Dictionary<string, string> uploadEventArgs = new Dictionary<string, string>();
                                    uploadEventArgs.Add("scene", "获取提示道具");
                                    uploadEventArgs.Add("adid", "YOUR_AD_PLACEMENT_ID");
                                    uploadEventArgs.Add("times", StaticConstVariable.rewardCoin.uploadRewardCount.ToString());
                                    MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_rewarded_video_scenes", uploadEventArgs);
                                });
                            }
                        }else {
                            SingletonMono<GridItemManager>.Instance.TipsBtnClick();
                        }
                    });
                    break;
                case "EraseBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        MonoSingleton<ModuleManager>.Instance.audioManger.Play_cell_erased();
                        SingletonMono<GridItemManager>.Instance.EraseBtnClick();
                        // After an erase the erase button is made non-interactable until some
                        // caller passes true to EraseActive again.
                        EraseActive(false);
                    });
                    break;
                case "RevokeBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Revoke delegates to PopNote on GridItemManager; this window holds no
                        // undo history of its own.
                        SingletonMono<GridItemManager>.Instance.PopNote();
                    });
                    break;
                case "AllNoteBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        if(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv) {
                            if(StaticConstVariable.gameData.noteAllCount>0) {
                                // This mirrors the tips flow: spend noteAllCount when ads are on
                                // and the count is above zero, otherwise watch a video. With ads
                                // off it is always free.
                                SingletonMono<GridItemManager>.Instance.AllNoteBtnClick();
                                StaticConstVariable.gameData.noteAllCount--;
                                MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                            }
                            else {
                                MonoSingleton<ModuleManager>.Instance.advManager.ShowVideo();
                                MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                                MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess,(value)=> {
                                    SingletonMono<GridItemManager>.Instance.AllNoteBtnClick();
                                    StaticConstVariable.rewardCoin.uploadRewardCount++;
                                    MonoSingleton<ModuleManager>.Instance.rewardCoinManager.Write();
                                    //动态激励广告加载观看次数埋点
                                    Dictionary<string, string> uploadEventArgs = new Dictionary<string, string>();
                                    uploadEventArgs.Add("scene", "获取一键笔记");
                                    uploadEventArgs.Add("adid", "YOUR_AD_PLACEMENT_ID");
                                    uploadEventArgs.Add("times", StaticConstVariable.rewardCoin.uploadRewardCount.ToString());
                                    MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_rewarded_video_scenes", uploadEventArgs);
                                });
                            }                            
                        }else {
                            SingletonMono<GridItemManager>.Instance.AllNoteBtnClick();
                        }                      
                    });
                    break;
                case "ThemeBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // The open state lives in a static flag, so it is shared beyond this
                        // window instance. isOpenOtherWindow mirrors it on each toggle.
                        StaticConstVariable.isOpenTheme = !StaticConstVariable.isOpenTheme;
                        if (StaticConstVariable.isOpenTheme)
                        {
                            isOpenOtherWindow = true;
                            //打开主题面板
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.ThemeWindow);
                        }
                        else
                        {
                            isOpenOtherWindow = false;
                            //关闭主题面板
                            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
                        }
                    });
                    break;
                case "SettingsBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        //打开设置面板
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SettingsWindow);

                    });
                    break;
                case "AddErrorBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.AddErrorWindow);
                    });
                    break;
                case "PauseBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PauseWindow);
                    });
                    break;
                case "JumpBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // JumpBtn is made visible only in tutorial mode by Init; it closes this
                        // window without saving.
                        CloseMyself();
                    });
                    break;
                default:
                    break;
            }
        }
        //初始化
        Init();
    }
    //私有方法
    private void Init()
    {
        //关闭笔记
        isOpenNote = false;
        //注销橡皮按钮
        EraseActive(false);
        //注销撤回按钮
        RevokeBtnActive(false);
        //注销Tips按钮
        TipsBtnActive(false);
        //获取一键笔记的数量UI
        NoteAllCount = TransformHelper.FindChildByName(transform, "NoteAllCount").GetComponent<Text>();
        //一键笔记的显示UI
        NoteAllCoutnBG = TransformHelper.FindChildByName(transform, "NoteAllCoutnBG").gameObject;
        //一键笔记的动态图标UI
        NoteAdIcon = TransformHelper.FindChildByName(transform, "NoteAdIcon").gameObject;
        //获取提示道具的数量
        TipsCount = TransformHelper.FindChildByName(transform, "TipsCount").GetComponent<Text>();
        // These lookups must finish before the gameData dispatch below, because ChangeData writes
        // to TipsCount, TipsCoutnBG and TipsAdIcon and would fail on unset fields.
        TipsCoutnBG = TransformHelper.FindChildByName(transform, "TipsCoutnBG").gameObject;
        TipsAdIcon = TransformHelper.FindChildByName(transform, "TipsAdIcon").gameObject;
        //正计时器

        TimeText = TransformHelper.FindChildByName(transform, "TimeText").GetComponent<Text>();

        ErrorText = TransformHelper.FindChildByName(transform,"ErrorText").GetComponent<Text>();
        //难度ui
        EasyLevelText = TransformHelper.FindChildByName(transform, "EasyLevelText").GetComponent<Text>();   
              
        //注册获取事件
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.gameData,ChangeData);
        //分发道具
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
        //难度标识
        switch (StaticConstVariable.gameMode)
        {
            // Challenge mode shows challengeDateTime as the label, and SelectLevel shows the
            // difficulty text from ParseDifficult. Any other mode leaves the label as it is in the
            // prefab.
            case GameMode.Chanllenge:
                EasyLevelText.text = StaticConstVariable.challengeDateTime;                
                break;
            case GameMode.SelectLevel:
                EasyLevelText.text = ParseDifficult.ParseDifficulty();
                break;            
            default:
                break;
        }
        // The add-error button exists only while ads are enabled.
        TransformHelper.FindChildByName(transform,"AddErrorBtn").gameObject.SetActive(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv);        
        // Tutorial mode swaps the top bar and skill buttons for the jump button and an info text.
        if(StaticConstVariable.gameMode==GameMode.Totorial) {
            TransformHelper.FindChildByName(transform,"JumpBtn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform,"InfoText").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform,"Top").gameObject.SetActive(false);
            TransformHelper.FindChildByName(transform, "SkillsContainer").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The string argument is ignored; counts are always read from StaticConstVariable.gameData.
    /// With ads on and a count of 0, the ad icon is shown and the count badge hidden. With ads on
    /// and a count above 0, only the text is updated and neither object is toggled. With ads off,
    /// the badge is hidden.
    /// </summary>
    private void ChangeData(string value) {
        //笔记数量
        NoteAllCount.text = StaticConstVariable.gameData.noteAllCount.ToString();
        if(MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv) {
            if(StaticConstVariable.gameData.noteAllCount==0) {
                NoteAdIcon.gameObject.SetActive(true);
                NoteAllCoutnBG.gameObject.SetActive(false);
            }
        }else {
            NoteAllCoutnBG.gameObject.SetActive(false);
        }
        //提示数量        
        TipsCount.text = StaticConstVariable.gameData.tipsCount.ToString();
        if (MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv) {
            if (StaticConstVariable.gameData.tipsCount== 0) {
                TipsAdIcon.gameObject.SetActive(true);
                TipsCoutnBG.gameObject.SetActive(false);
            }            
        }
        else {
            TipsCoutnBG.gameObject.SetActive(false);
        }

    }  
    private void NoteBtnClick()
    {
        // Turning note mode on tints the button with the selected theme color and re-clicks the
        // currently selected cell, so it reacts in note mode. Turning it off clears the number
        // highlights and restores the normal icon color.
        isOpenNote = !isOpenNote;
        if (isOpenNote)
        {
            TransformHelper.FindChildByName(transform, "NoteBtn").GetComponent<Image>().color
                = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.selectIconColor);
            // Skipped when no cell is selected yet, which avoids passing null to GridItemClick.
            if (SingletonMono<GridItemManager>.Instance.selectGridItemCtrl != null)
            {
                SingletonMono<GridItemManager>.Instance.GridItemClick(SingletonMono<GridItemManager>.Instance.selectGridItemCtrl);
            }
        }
        else
        {
            //关闭按钮
            SingletonMono<NumberItemManager>.Instance.CloseAllNumberBG();
            TransformHelper.FindChildByName(transform, "NoteBtn").GetComponent<Image>().color
                = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.iconColor);
        }
    }
    /// <summary>
    /// This and the next two toggles find the button by name on every call, so the named child must
    /// exist whenever they are called.
    /// </summary>
    public void EraseActive(bool active)
    {
        TransformHelper.FindChildByName(transform, "EraseBtn").GetComponent<Button>().interactable = active;
    }
    public void RevokeBtnActive(bool active)
    {
        TransformHelper.FindChildByName(transform, "RevokeBtn").GetComponent<Button>().interactable = active;
    }

    public void TipsBtnActive(bool active)
    {
        TransformHelper.FindChildByName(transform, "TipsBtn").GetComponent<Button>().interactable = active;
    }

    /// <summary>
    /// It reads the elapsed seconds from the shared gameWindowData and stores the split in the
    /// minute and second fields. For example, 125 gives 2 and 5, which prints as "02:05". D2 only
    /// pads, so 6000 seconds prints as "100:00".
    /// </summary>
    private string GetTime()
    {        
        minute = SingletonMono<GameWindowManager>.Instance.gameWindowData.time / 60;
        second = SingletonMono<GameWindowManager>.Instance.gameWindowData.time % 60;
        return string.Format("{0:D2}:{1:D2}", minute, second);
        
    }

    /// <summary>
    /// Called about once a second by GameWindowManager's InvokeRepeating. It increments the saved
    /// time, redraws the timer and error labels, then writes the whole board, so at most about one
    /// second of play is lost.
    /// </summary>
    public void AddTime()
    {
        SingletonMono<GameWindowManager>.Instance.gameWindowData.time++;
        TimeText.text = GetTime();
        // This builds rich text in which only the error count sits inside a red color tag,
        // followed by a slash and the allowed count. For example, errorCount 2 and canErrorCount 3
        // shows a red 2 followed by /3.
        ErrorText.text = string.Concat("错误：<color=#FF0000>",SingletonMono<GameWindowManager>.Instance.gameWindowData.errorCount.ToString(),"</color>/",
            SingletonMono<GameWindowManager>.Instance.gameWindowData.canErrorCount);
        //每1秒钟存储一次数据
        SingletonMono<GameWindowManager>.Instance.Write();
    }
}
