/*
 * Keeps a per-day record of coin rewards and shows the popup where players claim them.
 * RewardCoinManager reads the record from file on Awake and starts a new one when none exists or
 * its date is not today. It stores the record in StaticConstVariable.rewardCoin and writes it
 * back; each Write saves it and dispatches EventId.RewardCoin. RewardCoinWindow listens for that
 * event to disable the buttons whose reward is used up. There are three sources: a single free 100
 * coins, 100 per interstitial ad and 200 per rewarded video. The two ad sources become disabled
 * once their count reaches six for the day.
 */
using DG.Tweening;
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// 金币管理
/// </summary>
public class RewardCoinManager : MonoSingleton<RewardCoinManager> {
    /// <summary>
    /// File name under which the daily record is saved and read.
    /// </summary>
    const string file = "RewardCoin";
    void Awake()
    {
        Read();
    }

    /// <summary>
    /// 读取
    /// </summary>
    public void Read() {
        // A null result gets a fresh RewardCoin. So does a record whose today string differs from
        // the current yyyy-MM-dd date, which resets the counts and flags each calendar day; for
        // example, yesterday's record with rewardCount 6 is discarded.
        RewardCoin rewardCoin= ModuleManager.Instance.iOManager.ReadToObjectFromFile<RewardCoin>(file);
        if (rewardCoin == null)
        {
            rewardCoin = new RewardCoin();
        }
        else
        {
            if (rewardCoin.today != System.DateTime.Now.ToString("yyyy-MM-dd"))
            {
                rewardCoin = new RewardCoin();
            }
        }
        StaticConstVariable.rewardCoin = rewardCoin;
        // Writing immediately persists any replacement record and tells listeners to refresh.
        Write();
    }
    /// <summary>
    /// 写入
    /// </summary>
    public void Write() {
        // Every change to the record goes through here, so subscribers such as
        // RewardCoinWindow.Init run again after each save.
        ModuleManager.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.rewardCoin ,file);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.RewardCoin);
    }
}

public class RewardCoinWindow : BaseWindow
{
    public RewardCoinWindow()
    {
        selfType = WindowType.RewardCoinWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "PopupWIndow/RewardCoinWindow";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
        // After a delay of 200, GameDataWindow is closed and opened again so it is re-shown
        // alongside this popup.
        ModuleManager.Instance.timeManager.AddSchedule(()=> {
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
        }, 200);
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
            // The name is copied into a local inside the loop, so each click handler passes its
            // own button's name to PlayEffect and the coin effect starts from that button.
            string name = buttonList[i].name;
            switch (name)
            {
                case "FreeBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.audioManger.Play_coin_increaing();
                        StaticConstVariable.gameData.coin += 100;
                        ModuleManager.Instance.gameDataMgr.Write(true);
                        // The free reward is single-use per day: this flag makes Init disable
                        // FreeBtn once the Write below dispatches the refresh.
                        StaticConstVariable.rewardCoin.freeIsReward = true;
                        ModuleManager.Instance.rewardCoinManager.Write();
                        PlayEffect(100, name);
                    });
                    break;
                case "InterstitialAdBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // A failed interstitial opens TipsWindow with a message instead of
                        // granting coins.
                        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.InterstitalFail);
                        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.InterstitalFail, (string value) => {
                            TipsWindow window = (TipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow);
                            window.Init("暂无广告");
                        });
                        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.InterstialSuccess);
                        ModuleManager.Instance.advManager.ShowInters();
                        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.InterstialSuccess, (string value) =>
                        {
                            ModuleManager.Instance.audioManger.Play_coin_increaing();
                            StaticConstVariable.gameData.coin += 100;
                            ModuleManager.Instance.gameDataMgr.Write(true);
                            StaticConstVariable.rewardCoin.interstitialCount ++;
                            // The sixth successful interstitial of the day sets the cap flag and
                            // shows a tip. Counts 1 to 5 only add coins, and at 6 Init disables
                            // the button after the Write.
                            if (StaticConstVariable.rewardCoin.interstitialCount == 6) {
                                StaticConstVariable.rewardCoin.interstitialIsReward = true;
                                TipsWindow window = (TipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow);
                                window.Init("今天达到最大次数");
                            }
                            ModuleManager.Instance.rewardCoinManager.Write();
                            PlayEffect(100, name);
                        });
                    });
                    break;
                case "RewardAdBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.advManager.ShowVideo();
                        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (string value) =>
                        {
                            ModuleManager.Instance.audioManger.Play_coin_increaing();
                            // Rewarded videos pay 200, twice the other sources, and are limited to
                            // six a day through rewardCount.
                            StaticConstVariable.gameData.coin += 200;
                            ModuleManager.Instance.gameDataMgr.Write(true);
                            StaticConstVariable.rewardCoin.rewardCount ++;
                            if (StaticConstVariable.rewardCoin.rewardCount == 6)
                            {
                                StaticConstVariable.rewardCoin.rewardIsReward = true;
                                TipsWindow window = (TipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow);
                                window.Init("今天达到最大次数");
                            }
                            ModuleManager.Instance.rewardCoinManager.Write();
                            PlayEffect(200, name);
                            // The analytics counter changes after the first Write, so the record
                            // is saved a second time to keep it.
                            StaticConstVariable.rewardCoin.uploadRewardCount++;
                            ModuleManager.Instance.rewardCoinManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>{
                                {"scene","看视频领取金币" },
                                {"adid","YOUR_AD_PLACEMENT_ID" },
                                { "times",StaticConstVariable.rewardCoin.uploadRewardCount.ToString()}
                            };
                            ModuleManager.Instance.uploadEventManager.UploadEvent("ct_rewarded_video_scenes", dic);
                        });
                    });
                    break;
                case "QuitBtn":
                    buttonList[i].onClick.AddListener(() => {
                        CloseMyself();
                    });
                    break;
                default:
                    break;
            }
        }

        // Dispatching right after subscribing runs Init at once, so the buttons reflect the loaded
        // record without waiting for a change.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.RewardCoin, Init);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.RewardCoin);

    }

    /// <summary>
    /// With ads on, each source whose flag is set is disabled. With ads off, only the free button
    /// can be disabled and the two ad icons are hidden; the ad buttons' interactable state is not
    /// changed.
    /// </summary>
    void Init(string value) {
        if (ModuleManager.Instance.advManager.isOpenAdv)
        {
            if (StaticConstVariable.rewardCoin.freeIsReward)
            {
                transform.FindChildByName("FreeBtn").GetComponent<Button>().interactable = false;
            }
            if (StaticConstVariable.rewardCoin.interstitialIsReward)
            {
                transform.FindChildByName("InterstitialAdBtn").GetComponent<Button>().interactable = false;
            }
            if (StaticConstVariable.rewardCoin.rewardIsReward)
            {
                transform.FindChildByName("RewardAdBtn").GetComponent<Button>().interactable = false;
            }
        }
        else {

            if (StaticConstVariable.rewardCoin.freeIsReward)
            {
                transform.FindChildByName("FreeBtn").GetComponent<Button>().interactable = false;
            }
            transform.FindChildByName("Icon_Interstitial").gameObject.SetActive(false);
            transform.FindChildByName("Icon_Reward").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Animates coins from the clicked button's position to GameDataWindow's coin icon through
    /// CoinCollectMgr, passing 25, and then adds the amount to that window's coin display effect.
    /// </summary>
    void PlayEffect(int coin, string name) {
        GameDataWindow gameDataWindow = (GameDataWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.GameDataWindow);
        CoinCollectMgr.Instance.PlayAnimation(transform.FindChildByName(name).position, gameDataWindow.CoinIcon.position, () => {}, 25, CoinOrDiamond.Coin);
        gameDataWindow.AddCoinEffect(coin);
    }
}
