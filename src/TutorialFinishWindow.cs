using Game.View;
using Helper;

/// <summary>
/// 教程完成; TutorialManager opens it after the last tutorial step. Its button ends the tutorial
/// the way GameWindow's JumpBtn does: the tutorial game window closes and nothing is saved.
/// </summary>
public class TutorialFinishWindow : BaseWindow
{
    public TutorialFinishWindow()
    {
        selfType = WindowType.TutorialFinishWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "TutorialFinishWindow/TutorialFinishWindow";
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Drawn above the tutorial game window that opened it.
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
                case "FinishBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
                    });
                    break;
            }
        }
    }
}
