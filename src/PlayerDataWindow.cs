/*
 * Player profile window that shows the name, the selected avatar, an owned count and a tile for
 * every catalog avatar. RegisterUIEvent binds the buttons and then calls Init, which clones the
 * "Item" template once per avatar and gives each clone a ChangeAvatar listener. Each dispatch of
 * that event resets every tile's look and click action and refreshes the header. Clicking an owned
 * tile selects it. Clicking a locked tile opens UnlockAvatarWindow, whose purchase also fires the
 * event.
 */
using Game.View;
using Helper;

public class PlayerDataWindow : BaseWindow
{
    public const string ReadPrivacy = "ReadPrivacy";

    public PlayerDataWindow()
    {
        selfType = WindowType.PlayerDataWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "PlayerDataWindow/PlayerDataWindow";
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
                case "EnterBtn":
                case "QuitBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                    });
                    break;
                case "EditNameBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        // The new name comes from GetPlayerNameMgr and is saved with the game
                        // data. The label is updated by ChangeData when the gameData event fires.
                        StaticConstVariable.gameData.name = GetPlayerNameMgr.GetPlayerName();
                        ModuleManager.Instance.gameDataMgr.Write(true);
                    });
                    break;
            }
        }
        Init();
    }

    private void Init()
    {
        var item = TransformHelper.FindChildByName(transform, "Item").gameObject;
        var content = TransformHelper.FindChildByName(transform, "Content");
        for (int i = 0; i < StaticConstVariable.avatars.Count; i++)
        {
            // avatar, go and avatarCtrl are declared inside the loop, so each listener captures
            // its own tile and not the last one.
            Avatar avatar = StaticConstVariable.avatars[i];
            var go = UnityEngine.Object.Instantiate(item);
            // SetParent with worldPositionStays false keeps the template's local position,
            // rotation and scale under Content.
            go.transform.SetParent(content, false);
            go.gameObject.SetActive(true);
            TransformHelper.FindChildByName(go.transform, "Avatar").GetComponent<UnityEngine.UI.Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", avatar.name);
            AvatarCtrl avatarCtrl = go.GetComponent<AvatarCtrl>();
            ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeAvatar, delegate (string value)
            {
                if (ModuleManager.Instance.avatarManager.IsGetFinish(avatar.name))
                {
                    avatarCtrl.Unlock();
                    // The event fires many times, so listeners are cleared before each rebind.
                    // Without this, every dispatch would stack another click action.
                    go.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.audioManger.PlayButtonClickAudio();
                        // Write saves and dispatches ChangeAvatar, which reruns every tile
                        // listener and the header update and so moves the selection marker.
                        ModuleManager.Instance.avatarManager.AddSelect(avatar.name);
                        ModuleManager.Instance.avatarManager.Write();
                    });
                }
                else
                {
                    avatarCtrl.Lock(avatar);
                    go.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.audioManger.PlayButtonClickAudio();
                        UnlockAvatarWindow unlockAvatarWindow = (UnlockAvatarWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.UnlockAvatarWindow);
                        // Init must follow OpenWindow so the unlock window knows which avatar and
                        // price it handles.
                        unlockAvatarWindow.Init(avatar);
                    });
                }
                // This check runs after Lock or Unlock, so the selected tile ends with its marker
                // shown. AddFinish also selects, so a newly bought avatar becomes selected at
                // once.
                if (avatar.name == ModuleManager.Instance.avatarManager.GetSelect())
                {
                    avatarCtrl.Select();
                }
            });
        }
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeAvatar, ChangeAvatar);
        // Dispatching right after registering draws the tiles and header at once instead of
        // waiting for the next change.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.ChangeAvatar);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, ChangeData);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }

    public void ChangeAvatar(string value)
    {
        // Shows owned against total; for example, 3 owned out of 10 gives text ending in 3/10. The
        // large image is loaded by the selected avatar's name.
        TransformHelper.FindChildByName(transform, "InfoText").GetComponent<UnityEngine.UI.Text>().text = string.Format("已获得：{0}/{1}", ModuleManager.Instance.avatarManager.GetFinishCount(), StaticConstVariable.avatars.Count);
        TransformHelper.FindChildByName(transform, "AvatarImage").GetComponent<UnityEngine.UI.Image>().sprite = ModuleManager.Instance.resManager.LoadSprite("Avatar", ModuleManager.Instance.avatarManager.GetSelect());
    }

    public void ChangeData(string value)
    {
        TransformHelper.FindChildByName(transform, "PlayerName").GetComponent<UnityEngine.UI.Text>().text = StaticConstVariable.gameData.name;
    }
}
