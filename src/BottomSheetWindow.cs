/*
 * A slide-up sheet that lets the player start a level at one of four difficulties. Each difficulty
 * button writes three shared statics: the difficulty, that difficulty's level from
 * StaticConstVariable.selectLevelData, and GameMode.SelectLevel. It then closes ThemeWindow, opens
 * GameWindow and closes itself, so the statics are set before GameWindow is opened. The empty
 * button only dismisses the sheet. The labels are filled when RegisterUIEvent runs, while the
 * buttons read selectLevelData at click time.
 */
using DG.Tweening;
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class BottomSheetWindow : BaseWindow
{
    public BottomSheetWindow()
    {
        // A non-resident window on the Tips layer, loaded from the resName resource path.
        selfType = WindowType.BottomSheetWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "BottomSheetWindow/BottomSheetWindow";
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
        // The Bottom panel is reset to anchored Y -300 and then tweened to +300 over 0.2 seconds,
        // a 600-unit rise. Resetting first makes the slide replay each time the window is enabled.
        RectTransform bottom = TransformHelper.FindChildByName(transform, "Bottom").GetComponent<RectTransform>();
        bottom.anchoredPosition = new Vector2(0, -300);
        bottom.DOAnchorPosY(300, 0.2f);
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Buttons from the base class's buttonList are matched by GameObject name. A button whose
        // name matches no case gets no listener.
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "SimpleBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // For example, if middleSelect is 7, the Middle button sets selectLevel to
                        // 7. The statics are assigned before GameWindow is opened, and the same
                        // order holds for all four difficulties.
                        StaticConstVariable.difficulty = Difficulty.Simple;
                        StaticConstVariable.selectLevel = StaticConstVariable.selectLevelData.simpleSelect;
                        StaticConstVariable.gameMode = GameMode.SelectLevel;
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        CloseMyself();
                    });
                    break;
                case "MiddleBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        StaticConstVariable.difficulty = Difficulty.Middle;
                        StaticConstVariable.selectLevel = StaticConstVariable.selectLevelData.middleSelect;
                        StaticConstVariable.gameMode = GameMode.SelectLevel;
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        CloseMyself();
                    });
                    break;
                case "DifficultBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        StaticConstVariable.difficulty = Difficulty.Difficult;
                        StaticConstVariable.selectLevel = StaticConstVariable.selectLevelData.difficultSelect;
                        StaticConstVariable.gameMode = GameMode.SelectLevel;
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        CloseMyself();
                    });
                    break;
                case "MasterBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        StaticConstVariable.difficulty = Difficulty.Master;
                        StaticConstVariable.selectLevel = StaticConstVariable.selectLevelData.masterSelect;
                        StaticConstVariable.gameMode = GameMode.SelectLevel;
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        CloseMyself();
                    });
                    break;
                // Closes the sheet without changing difficulty, level or mode.
                case "EmptyBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        CloseMyself();
                    });
                    break;
            }
        }

        // Each label shows "关卡 " plus the stored level for its difficulty; a simpleSelect of 12
        // shows "关卡 12". These values are read once, when this method runs.
        TransformHelper.FindChildByName(transform, "SimpleSelect").GetComponent<Text>().text = "关卡 " + StaticConstVariable.selectLevelData.simpleSelect.ToString();
        TransformHelper.FindChildByName(transform, "MiddleSelect").GetComponent<Text>().text = "关卡 " + StaticConstVariable.selectLevelData.middleSelect.ToString();
        TransformHelper.FindChildByName(transform, "DifficultSelect").GetComponent<Text>().text = "关卡 " + StaticConstVariable.selectLevelData.difficultSelect.ToString();
        TransformHelper.FindChildByName(transform, "MasterSelect").GetComponent<Text>().text = "关卡 " + StaticConstVariable.selectLevelData.masterSelect.ToString();
    }
}
