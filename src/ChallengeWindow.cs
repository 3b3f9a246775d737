/*
 * A resident challenge-screen panel, loaded from "HomeWindow/ChallengeWindow", that is moved under
 * the HomeWindow's Body each time it is enabled. Its buttons are wired by GameObject name.
 * LeftBtn, RightBtn and StartGameBtn call into CreateclandeManager, and HelpBtn and Star open the
 * ChallengeHelpWindow and the TrophyWindow through the window manager.
 */
using Game.View;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeWindow : Game.View.BaseWindow
{

    public ChallengeWindow()
    {
        this.selfType = WindowType.ChallengeWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        this.resName = "HomeWindow/ChallengeWindow";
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
        // The cast throws InvalidCastException if the window stored under HomeWindow is of another
        // type.
        HomeWindow _window = (HomeWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.HomeWindow);
        // Passing false keeps the panel's local position, rotation and scale relative to Body
        // instead of preserving its world placement.
        this.transform.SetParent(_window.Body, false);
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
            // Buttons are matched by exact GameObject name; a button with any other name gets no
            // listener.
            switch (buttonList[i].name)
            {
                case "LeftBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // The lambdas read no loop variable; they look up the singleton only when
                        // clicked.
                        SingletonMono<CreateclandeManager>.Instance.Left();
                    }); 
                    break;
                case "RightBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        SingletonMono<CreateclandeManager>.Instance.Right();
                    });
                    break;
                case "HelpBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ChallengeHelpWindow);
                    });
                    break;
                case "Star":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.TrophyWindow);
                    });
                    break;
                case "StartGameBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        SingletonMono<CreateclandeManager>.Instance.StartGame();
                    });
                    break;
            }
        }
    }
}
