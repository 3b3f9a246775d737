/*
 * Purchase pop-up for one locked avatar. PlayerDataWindow opens it and then calls Init with the
 * avatar, which stores it and shows its sprite and price. UnlockBtn buys the avatar with coins. If
 * the player has too few coins, it opens RewardCoinWindow and this pop-up stays open.
 */
using Game.View;
using Helper;

public class UnlockAvatarWindow : BaseWindow
{
    public const string ReadPrivacy = "ReadPrivacy";

    private Avatar avatar;

    public UnlockAvatarWindow()
    {
        selfType = WindowType.UnlockAvatarWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PlayerDataWindow/UnlockAvatarWindow";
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
                case "QuitBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                    });
                    break;
                case "UnlockBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        // The price may equal the balance: 100 coins buy a 100-coin avatar and
                        // leave 0, while 99 coins open the reward window instead.
                        if (StaticConstVariable.gameData.coin>=avatar.coin)
                        {
                            // AddFinish runs before the coins are taken. It saves the avatar data,
                            // marks the avatar selected and fires ChangeAvatar, so the profile
                            // tiles update at once. gameDataMgr.Write then saves the reduced coin
                            // total.
                            ModuleManager.Instance.avatarManager.AddFinish(avatar.name);
                            StaticConstVariable.gameData.coin -= avatar.coin;
                           ModuleManager.Instance.gameDataMgr.Write(true);
                            CloseMyself();
                        }
                        else
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardCoinWindow);
                        }
                    });
                    break;
            }
        }
    }

    /// <summary>
    /// Must be called after OpenWindow and before UnlockBtn is pressed, because the click handler
    /// reads this avatar.
    /// </summary>
    public void Init(Avatar avatar)
    {
        this.avatar = avatar;
        TransformHelper.FindChildByName(transform, "AvatarImage").GetComponent<UnityEngine.UI.Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", avatar.name);
        TransformHelper.FindChildByName(transform, "Coin").GetComponent<UnityEngine.UI.Text>().text = avatar.coin.ToString();
    }
}
