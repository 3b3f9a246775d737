/*
 * Difficulty tab panel of the home screen that switches between four SelectLevelScrollView
 * children and records the chosen Difficulty. Each tab button moves the header highlight through
 * SelectLevelItemManager, shows the matching list through SelectTitle and sets
 * StaticConstVariable.difficulty. SelectTitle fills SelectLevelScrollViews on its first call.
 * GetSelectLevelScrollView reads that list by the current difficulty, so SelectTitle must have run
 * at least once before it is used.
 */
using Game.View;
using Helper;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectLevelWindow : BaseWindow
{
    public List<SelectLevelScrollView> SelectLevelScrollViews = new List<SelectLevelScrollView>();

    public SelectLevelWindow()
    {
        selfType = WindowType.SelectLevelWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "HomeWindow/SelectLevelWindow";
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
        HomeWindow homeWindow = (HomeWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.HomeWindow);
        // Each enable re-parents the window under HomeWindow's Body. The false argument keeps its
        // local layout instead of its world position.
        transform.SetParent(homeWindow.Body, false);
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
                case "Simple":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        // Tab indices 0 to 3 must match both the header items' order and the order
                        // SelectLevelScrollViews is filled in SelectTitle.
                        SingletonMono<SelectLevelItemManager>.Instance.Select(0);
                        SelectTitle(0);
                        // The difficulty is set after the list is switched.
                        // GetSelectLevelScrollView reads this value to find the active list.
                        StaticConstVariable.difficulty = Difficulty.Simple;
                    });
                    break;
                case "Middle":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        SingletonMono<SelectLevelItemManager>.Instance.Select(1);
                        SelectTitle(1);
                        StaticConstVariable.difficulty = Difficulty.Middle;
                    });
                    break;
                case "Difficult":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        SingletonMono<SelectLevelItemManager>.Instance.Select(2);
                        SelectTitle(2);
                        StaticConstVariable.difficulty = Difficulty.Difficult;
                    });
                    break;
                case "Master":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        SingletonMono<SelectLevelItemManager>.Instance.Select(3);
                        SelectTitle(3);
                        StaticConstVariable.difficulty = Difficulty.Master;
                    });
                    break;
                default:
                    break;
            }
        }
        // The first SelectTitle(0) is scheduled through timeManager with 100 instead of running
        // here, so the Simple list appears after that delay and not during registration.
        ModuleManager.Instance.timeManager.AddSchedule(delegate ()
        {
            SelectTitle(0);
        }, 100);
    }

    private void SelectTitle(int index)
    {
        // The lookup happens once. The four views are added in the order Simple, Middle,
        // Difficult, Master, which GetSelectLevelScrollView depends on.
        if (SelectLevelScrollViews.Count == 0)
        {
            SelectLevelScrollViews.Add(TransformHelper.FindChildByName(transform, "SimpleSV").GetComponent<SelectLevelScrollView>());
            SelectLevelScrollViews.Add(TransformHelper.FindChildByName(transform, "MiddleSV").GetComponent<SelectLevelScrollView>());
            SelectLevelScrollViews.Add(TransformHelper.FindChildByName(transform, "DifficultSV").GetComponent<SelectLevelScrollView>());
            SelectLevelScrollViews.Add(TransformHelper.FindChildByName(transform, "MasterSV").GetComponent<SelectLevelScrollView>());
        }

        foreach (var item in SelectLevelScrollViews)
        {
            // Hiding all lists before showing one leaves exactly one active. Re-enabling that list
            // replays its slide-in from OnEnable.
            item.gameObject.SetActive(false);
        }
        SelectLevelScrollViews[index].gameObject.SetActive(true);
    }

    public SelectLevelScrollView GetSelectLevelScrollView()
    {
        // Returns null for a difficulty outside the four cases. Before the first SelectTitle the
        // list is empty, and the indexing throws.
        switch (StaticConstVariable.difficulty)
        {
            case Difficulty.Simple:
                return SelectLevelScrollViews[0];
            case Difficulty.Middle:
                return SelectLevelScrollViews[1];
            case Difficulty.Difficult:
                return SelectLevelScrollViews[2];
            case Difficulty.Master:
                return SelectLevelScrollViews[3];
            default:
                return null;
        }
    }
}
