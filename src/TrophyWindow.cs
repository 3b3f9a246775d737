/*
 * A trophy calendar window that slides in from the right. For every year from
 * CreateclandeManager.leftYear to the current year, it lists twelve month items tinted by whether
 * CreateclandeManager reports that month finished. RegisterUIEvent wires the back button to close
 * the window and then builds the whole grid once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Game.View;

public class TrophyWindow : BaseWindow
{
    public TrophyWindow()
    {
        this.selfType = WindowType.TrophyWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "TrophyWindow/" + "TrophyWindow";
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
        // Starts off-screen at x = 2000, and GotoCenter moves it back in over 0.3 on each enable.
        transform.localPosition = new Vector3(2000, transform.localPosition.y, transform.localPosition.z);
        ModuleManager.Instance.animationManager.GotoCenter(transform, 0.3f);
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (int i = 0; i < this.buttonList.Length; i++)
        {
            string name = this.buttonList[i].name;

            if (name == "BackBtn")
            {
                this.buttonList[i].onClick.AddListener(() =>
                {
                    CloseMyself();
                });
            }
        }

        Init();
    }


    void Init()
    {
        var yearItem = Helper.TransformHelper.FindChildByName(transform, "YearItem").gameObject;
        var yearParent = Helper.TransformHelper.FindChildByName(transform, "YearParent");
        // The range is inclusive: if leftYear is three years before the current year, four year
        // blocks are built, and if leftYear is later than now, none are.
        var yearCount = System.DateTime.Now.Year - CreateclandeManager.leftYear + 1;
        for (int i = 0; i < yearCount; i++)
        {
            var year = CreateclandeManager.leftYear + i;
            // Each YearItem clone is parented with worldPositionStays false, so it takes the
            // parent's layout, and is then activated.
            var yearItemObj = UnityEngine.Object.Instantiate(yearItem);
            yearItemObj.transform.SetParent(yearParent, false);
            yearItemObj.gameObject.SetActive(true);

            Helper.TransformHelper.FindChildByName(yearItemObj.transform, "YearText").GetComponent<Text>().text = year.ToString();

            var monthItem = Helper.TransformHelper.FindChildByName(yearItemObj.transform, "MonthItem").gameObject;
            var monthParent = Helper.TransformHelper.FindChildByName(yearItemObj.transform, "MonthParent");

            // j runs from 1 through 12, giving one item per month, each labelled with its number
            // and the 月 suffix.
            for(int j = 1; j < 13; j++)
            {
                var monthItemObj = UnityEngine.Object.Instantiate(monthItem);
                monthItemObj.transform.SetParent(monthParent, false);
                monthItemObj.gameObject.SetActive(true);

                Helper.TransformHelper.FindChildByName(monthItemObj.transform, "MonthText").GetComponent<Text>().text = j + "月";                

                // The month key is formatted yyyy-MM, so year Y and month 3 give Y-03. Months
                // still ahead in the current year are checked the same way.
                if (CreateclandeManager.Instance.isFinishMonth(new DateTime(year, j, 1).ToString("yyyy-MM")))
                    monthItemObj.GetComponent<TrophyItemCtrl>().Finish();
                else
                    monthItemObj.GetComponent<TrophyItemCtrl>().Unfinish();
            }

        }
    }

}
