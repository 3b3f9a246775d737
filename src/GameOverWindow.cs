/*
 * Shows the popup that ends a game and lets the player either earn two more allowed mistakes with
 * a rewarded video or give up. Opening moves it to the front and plays the shared open animation
 * on its BG child. Giving up closes it and hands over to FailWindow.
 */
using DG.Tweening;
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameOverWindow : BaseWindow
{
    public GameOverWindow()
    {
        selfType = WindowType.GameOverWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PopupWIndow/GameOverWindow";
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
        // Moving it to the last sibling draws it above the other UI under the same parent,
        // including the running game.
        transform.SetAsLastSibling();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(transform.FindChildByName("BG"));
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
                case "AdBtn":
                    buttonList[i].onClick.AddListener(()=> {
                        ModuleManager.Instance.advManager.ShowVideo();
                        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, (string value) =>
                        {
                            ModuleManager.Instance.uploadEventManager.UploadEvent("ct_won_mistakes_times",null);
                            GameWindowManager.Instance.gameWindowData.canErrorCount += 2;
                            CloseMyself();
                            StaticConstVariable.rewardCoin.uploadRewardCount++;
                            ModuleManager.Instance.rewardCoinManager.Write();
                            Dictionary<string, string> dic = new Dictionary<string, string>{
                                {"scene","获取错误机会" },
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
                        // FailWindow takes over from here: it cancels the game, deletes its save
                        // and offers restart, next level or home.
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.FailWindow); 
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
