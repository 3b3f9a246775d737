/*
 * A resident top bar showing the player's name, level, experience bar, coins and avatar, with
 * buttons that open other windows. When enabled, it is moved 2000 units right and handed to
 * animationManager.GotoCenter with 0.3. RegisterUIEvent subscribes ChangeGameData and ChangeAvatar
 * on gameDataEvent and dispatches each once, so the bar fills at once. Later dispatches of
 * EventId.gameData or EventId.ChangeAvatar refresh it. AddCoinEffect plays a floating "+N" text.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class GameDataWindow : BaseWindow
{
    public GameDataWindow()
    {
        // Resident and on no scene layer, unlike the tip windows.
        selfType = WindowType.GameDataWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "GameDataWindow/GameDataWindow";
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
        // The bar is placed off-screen to the right before the move to center, so the slide-in
        // starts from the same point on every enable.
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(2000, 0);
        ModuleManager.Instance.animationManager.GotoCenter(transform, 0.3f);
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
                case "ThemeBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // The shared isOpenTheme flag is flipped first and then decides the
                        // action. Starting from false, the first click opens ThemeWindow and the
                        // second closes it.
                        StaticConstVariable.isOpenTheme = !StaticConstVariable.isOpenTheme;
                        if (StaticConstVariable.isOpenTheme)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeWindow);
                        }
                        else
                        {
                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
                        }
                    });
                    break;
                case "SettingsBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SettingsWindow);
                    });
                    break;

                case "HeadBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.PlayerDataWindow);
                    });
                    break;
                // AddErrorBtn falls through to CoinBg, so both open RewardCoinWindow.
                case "AddErrorBtn":
                case "CoinBg":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardCoinWindow);
                    });
                    break;
                case "TrophyBtn":
                    {
                        buttonList[i].onClick.AddListener(() =>
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.TrophyWindow);
                        });
                    }
                    break;
            }
        }

        // Each listener is added before its Dispatch, so the immediate dispatch reaches the
        // handler and fills the UI right away.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, ChangeGameData);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);

        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeAvatar, ChangeAvatar);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.ChangeAvatar);
    }

    /// <summary>
    /// 改变游戏数据
    /// </summary>
    /// <param name="value"></param>
    private void ChangeGameData(string value)
    {
        // The text reads progress over the level's NeedExperience, such as "40/100".
        // NeedExperience is a string, so the fill parses it: 40 / 100f gives 0.4. float.Parse
        // throws FormatException if NeedExperience is not numeric.
        TransformHelper.FindChildByName(transform, "PreogressText").GetComponent<Text>().text = StaticConstVariable.gameData.currentLevelProgress + "/" + ModuleManager.Instance.playerLevelManager.GetCurrentPlayerLevel().NeedExperience;
        TransformHelper.FindChildByName(transform, "LevelProgress").GetComponent<Image>().fillAmount = StaticConstVariable.gameData.currentLevelProgress / float.Parse(ModuleManager.Instance.playerLevelManager.GetCurrentPlayerLevel().NeedExperience);
        TransformHelper.FindChildByName(transform, "Coin").GetComponent<Text>().text = StaticConstVariable.gameData.coin.ToString();
        TransformHelper.FindChildByName(transform, "LevelText").GetComponent<Text>().text = ModuleManager.Instance.playerLevelManager.GetCurrentPlayerLevel().LevelCN;

        TransformHelper.FindChildByName(transform, "Name").GetComponent<Text>().text = StaticConstVariable.gameData.name;
    }

    /// <summary>
    /// 改变头像
    /// </summary>
    /// <param name="value"></param>
    public void ChangeAvatar(string value)
    {
        // The event value is ignored. The sprite is loaded from the "Avatar" group using the name
        // that avatarManager.GetSelect returns.
        TransformHelper.FindChildByName(transform, "AvatarImage").GetComponent<Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", ModuleManager.Instance.avatarManager.GetSelect());
    }

    /// <summary>
    /// 金币图标
    /// </summary>
    public Transform CoinIcon
    {
        // Looked up on every access rather than cached.
        get => TransformHelper.FindChildByName(transform, "CoinIcon");
    }
    /// <summary>
    /// 金币特效
    /// </summary>
    /// <param name="coin"></param>
    public void AddCoinEffect(int coin)
    {
        Transform CoinFlyText = TransformHelper.FindChildByName(transform, "TextEffect");
        // Alpha and position are reset before the 1-second fade to 0 and rise to local Y 50, so
        // each call starts the effect from a visible text at the same spot.
        CoinFlyText.GetComponent<Text>().text = "+" + coin.ToString();
        CoinFlyText.GetComponent<CanvasGroup>().alpha = 1;
        CoinFlyText.localPosition = new Vector3(-9.4f, 0, 0);
        CoinFlyText.GetComponent<CanvasGroup>().DOFade(0,1);
        CoinFlyText.DOLocalMoveY(50,1);
    }
}
