using Game.View;
using Helper;

/// <summary>
/// 挑战玩法说明; opened by ChallengeWindow's HelpBtn. The explanation is the view's own text.
/// </summary>
public class ChallengeHelpWindow : BaseWindow
{
    public ChallengeHelpWindow()
    {
        selfType = WindowType.ChallengeHelpWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "ChallengeWindow/ChallengeHelpWindow";
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Drawn above the home screen that opened it.
        transform.SetAsLastSibling();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"));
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
            }
        }
    }
}
