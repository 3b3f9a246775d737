/*
 * Pop-up that offers extra allowed mistakes in exchange for a rewarded video. The constructor
 * fills the BaseWindow settings that locate the prefab and its layer. OnEnable brings the panel to
 * the front and plays the opening animation. RegisterUIEvent binds the buttons in buttonList by
 * their GameObject name. A completed video raises the game window's mistake allowance by two,
 * closes this window and records the reward.
 */
using UnityEngine;
using Game.View;
using Helper;
using System.Collections.Generic;

/// <summary>
/// 添加错误机会
/// </summary>
public class AddErrorWindow : BaseWindow
{
    public AddErrorWindow()
    {
        selfType = WindowType.AddErrorWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PopupWIndow/AddErrorWindow";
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
        // Moving to the last sibling makes Unity UI draw this panel above the other children of
        // its parent, so windows opened earlier do not cover it.
        transform.SetAsLastSibling();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        ModuleManager.Instance.advManager.ShowVideo();
                        // The reward id is cleared before this handler is added, so pressing the
                        // button again replaces the registered reward handler instead of adding a
                        // second one beside it.
                        ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                        ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, delegate (string value)
                        {
                            ModuleManager.Instance.uploadEventManager.UploadEvent("ct_won_mistakes_times", null);
                            // The bonus is granted only inside the success callback, at 2 per
                            // reward event.
                            SingletonMono<GameWindowManager>.Instance.gameWindowData.canErrorCount += 2;
                            CloseMyself();
                            // The running reward counter goes up before the upload, so the "times"
                            // field reports this video; rewardCoinManager.Write then saves the new
                            // count.
                            StaticConstVariable.rewardCoin.uploadRewardCount++;
                            Dictionary<string, string> parm = new Dictionary<string, string>();
                            parm.Add("scene", "获取错误机会");
                            parm.Add("adid", "YOUR_AD_ID");
                            parm.Add("times", StaticConstVariable.rewardCoin.uploadRewardCount.ToString());
                            ModuleManager.Instance.uploadEventManager.UploadEvent("ct_rewarded_video_scenes", parm);
                            ModuleManager.Instance.rewardCoinManager.Write();
                        });
                    });
                    break;
                case "QuitBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                    });
                    break;
            }
        }
    }
}
