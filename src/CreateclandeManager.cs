/*
 * Drives a month calendar of daily challenges. Awake loads the record of finished days from a
 * saved file, Start draws the current month, and the month is drawn again when it is paged, when
 * the theme changes or when a day is finished. Day cells come from a pool under Content, and each
 * cell's state is chosen from its date and the finished list. Clicking a cell stores its day in
 * int_NewDay and marks the cell selected. StartGame turns the shown year, month and that day into
 * StaticConstVariable.challengeDateTime, and AddFinishDate later reads that string back to record
 * the day, record the month once every day is done, and save.
 */
using System;
using DG.Tweening;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class CreateclandeManager : SingletonMono<CreateclandeManager>
{
    /// <summary>
    /// Year and month currently shown, plus the day last clicked; paging changes the first two, and
    /// StartGame reads all three.
    /// </summary>
    private int int_NewYear;
    private int int_NewMonth;
    private int int_NewDay;
    private Text YearMonth;
    /// <summary>
    /// Pool key shared by the blank cells and the day cells, so one CollectObjectByKey call returns
    /// both kinds.
    /// </summary>
    private const string ClandeItem = "ClandeItem";
    private GameObject RightBtn, LeftBtn;
    private Transform parent;

    /// <summary>
    /// Holds finished days as yyyy-MM-dd strings and finished months as yyyy-MM strings; Read loads
    /// it and Write saves it under the challengeDataFile name.
    /// </summary>
    private ChallengeData challengeData;
    private const string challengeDataFile = "challengeData";

    /// <summary>
    /// Earliest month reachable by paging; ShowLeftDayList hides LeftBtn while this month is shown.
    /// </summary>
    public const int leftYear = 2020;
    public const int leftMonth = 1;
    /// <summary>
    /// Cell currently highlighted; ClearChildren sets it to null because the cells go back to the
    /// pool.
    /// </summary>
    private ClandeItemCtrl selectClandeItemCtrl;

    void Start()
    {
        // Start runs after Awake, so challengeData is already loaded when the first month is
        // drawn.
        YearMonth = TransformHelper.FindChildByName(transform, "YearMonth").GetComponent<Text>();
        DateTime newDatetime = DateTime.Now;
        int_NewYear = newDatetime.Year;
        int_NewMonth = newDatetime.Month;
        int_NewDay = newDatetime.Day;

        RightBtn = TransformHelper.FindChildByName(transform, "RightBtn").gameObject;
        LeftBtn = TransformHelper.FindChildByName(transform, "LeftBtn").gameObject;

        parent = TransformHelper.FindChildByName(transform, "Content");

        YearMonth.text = int_NewYear + "年" + int_NewMonth + "月";
        ShowLeftDayList(int_NewYear, int_NewMonth, int_NewDay);

        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme, ChangeTheme);
    }

    public override void Awake()
    {
        base.Awake();
        // 读取文件
        Read();
    }

    private void Read()
    {
        // A missing file that comes back as null is replaced by empty data, and the Write that
        // follows makes sure the file exists.
        challengeData = ModuleManager.Instance.iOManager.ReadToObjectFromFile<ChallengeData>(challengeDataFile);
        if (challengeData == null)
        {
            challengeData = new ChallengeData();
        }
        Write();
    }

    /// <summary>
    /// Expects challengeDateTime in yyyy-MM-dd form, as set by StartGame, and Contains keeps a day
    /// from being listed twice. The shown month is then redrawn so the cell turns Finish.
    /// </summary>
    public void AddFinishDate()
    {
        string date = StaticConstVariable.challengeDateTime;
        if (!challengeData.FinishedDate.Contains(date))
        {
            challengeData.FinishedDate.Add(date);
        }
        ShowLeftDayList(int_NewYear, int_NewMonth, 1);
        AddFinishMonth();
        Write();
    }

    private void AddFinishMonth()
    {
        // Checks the month shown rather than the month of the finished date; the two match because
        // paging hides the start button. The loop stops at the first missing day, so a 30-day
        // month needs all 30 strings before its yyyy-MM key is added.
        int dayCount = TimeDateTools.GetMonthDays(int_NewYear, int_NewMonth);
        bool getAll = true;
        for (int i = 1; i <= dayCount; i++)
        {
            string findDate = new DateTime(int_NewYear, int_NewMonth, i).ToString("yyyy-MM-dd");
            if (!challengeData.FinishedDate.Contains(findDate))
            {
                getAll = false;
                break;
            }
        }
        if (getAll)
        {
            string month = new DateTime(int_NewYear, int_NewMonth, 1).ToString("yyyy-MM");
            if (!challengeData.finsihedMonth.Contains(month))
            {
                challengeData.finsihedMonth.Add(month);
            }
        }
    }

    /// <summary>
    /// Expects a yyyy-MM string, the same form AddFinishMonth stores.
    /// </summary>
    public bool isFinishMonth(string month)
    {
        return challengeData.finsihedMonth.Contains(month);
    }

    public void Write()
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave<ChallengeData>(challengeData, challengeDataFile);
    }


    private void ShowLeftDayList(int year, int month, int day)
    {
        // Returns every cell to the pool and drops the selection before anything is drawn.
        ClearChildren();
        YearMonth.text = year + "年" + month + "月";
        // The child named Item is the template the pool clones from.
        GameObject prefab = TransformHelper.FindChildByName(transform, "Item").gameObject;
        // 总天数
        int dayCount = TimeDateTools.GetMonthDays(year, month);
        // Monday is 1 and Sunday is 7, so dayOfWeek - 1 blank cells pad the first row; if the 1st
        // is a Wednesday (3), two blanks come first.
        int dayOfWeek = TimeDateTools.GetDayOfWeek(year, month, 1);
        for (int i = 1; i < dayOfWeek; i++)
        {
            GameObject empty = ModuleManager.Instance.poolManager.CreateObject(ClandeItem, prefab, parent);
            empty.GetComponent<ClandeItemCtrl>().SetState(ClandeItemState.Empty);
            // A pooled object may still carry a day cell's click handler from an earlier draw, so
            // that handler is removed.
            empty.GetComponent<Button>().onClick.RemoveAllListeners();
        }

        for (int i = 1; i <= dayCount; i++)
        {

            GameObject go = ModuleManager.Instance.poolManager.CreateObject(ClandeItem, prefab, parent);
            go.transform.Find("Day").GetComponent<Text>().text = i.ToString();
            DateTime dateTime = new DateTime(year, month, i);
            ClandeItemCtrl clandeItemCtrl = go.GetComponent<ClandeItemCtrl>();
            clandeItemCtrl.initDate(new DateTime(year, month, i).ToString("yyyy-MM-dd"));
            // 需要判断是否过了
            if (DateTime.Compare(dateTime, DateTime.Now) > 0)
            {
                clandeItemCtrl.SetState(ClandeItemState.Lock);
            }
            else if (DateTime.Compare(dateTime, DateTime.Now) < 0)
            {

                if (challengeData.FinishedDate.Contains(clandeItemCtrl.date))
                {
                    clandeItemCtrl.SetState(ClandeItemState.Finish);
                }
                else
                {
                    clandeItemCtrl.SetState(ClandeItemState.UnlockButNotFinish);
                }
            }
            // 补齐今天
            if (DateTime.Now.Year == year && DateTime.Now.Month == month && DateTime.Now.Day == i)
            {
                if (challengeData.FinishedDate.Contains(clandeItemCtrl.date))
                {
                    clandeItemCtrl.SetState(ClandeItemState.Finish);
                }
                else
                {
                    clandeItemCtrl.SetState(ClandeItemState.Today);
                }
                go.transform.Find("Day").GetComponent<Text>().text = "今";
            }
            // Copies the loop variable for the closure; capturing i directly would hand every
            // handler the value i has after the loop ends.
            int date = i;
            // Clears handlers left on a reused pooled cell, so one click runs one handler.
            go.GetComponent<Button>().onClick.RemoveAllListeners();
            go.GetComponent<Button>().onClick.AddListener(delegate()
            {
                // Grows the cell to 1.2 times its size over 0.1 seconds, then shrinks it back.
                go.transform.DOScale(Vector3.one * 1.2f, 0.1f).onComplete = delegate()
                {
                    go.transform.DOScale(Vector3.one, 0.1f);
                };
                SingletonMono<AudioManger>.Instance.PlayButtonClickAudio();
                int_NewDay = date;

                TransformHelper.FindChildByName(transform, "StartGameBtn").gameObject.SetActive(true);
                // Puts the previous selection back to Finish or UnlockButNotFinish, depending on
                // the record.
                if (selectClandeItemCtrl != null)
                {
                    if (challengeData.FinishedDate.Contains(selectClandeItemCtrl.date))
                    {
                        selectClandeItemCtrl.SetState(ClandeItemState.Finish);
                    }
                    else
                    {
                        selectClandeItemCtrl.SetState(ClandeItemState.UnlockButNotFinish);
                    }

                }
                selectClandeItemCtrl = clandeItemCtrl;
                selectClandeItemCtrl.SetState(ClandeItemState.Select);
            });

        }

        // Paging forward stops at the current month, and paging back stops at leftYear/leftMonth.
        if (DateTime.Now.Year == year && DateTime.Now.Month == month)
        {
            RightBtn.gameObject.SetActive(false);
        }
        else
        {
            RightBtn.gameObject.SetActive(true);
        }

        if (year == leftYear && month == leftMonth)
        {
            LeftBtn.gameObject.SetActive(false);
        }
        else
        {
            LeftBtn.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Steps back one month, wrapping January to December of the year before; the start button
    /// hides until a day of the new month is clicked.
    /// </summary>
    public void Left()
    {
        // For example, January 2021 becomes December 2020.
        if (int_NewMonth - 1 == 0)
        {
            int_NewYear--;
            int_NewMonth = 12;
        }
        else
        {
            int_NewMonth--;
        }
        TransformHelper.FindChildByName(transform, "StartGameBtn").gameObject.SetActive(false);
        ShowLeftDayList(int_NewYear, int_NewMonth, 1);
    }

    /// <summary>
    /// Steps forward one month, wrapping December to January of the next year; the start button
    /// hides as in Left.
    /// </summary>
    public void Right()
    {
        // For example, December 2020 becomes January 2021.
        if (int_NewMonth + 1 == 13)
        {
            int_NewYear++;
            int_NewMonth = 1;
        }
        else
        {
            int_NewMonth++;
        }
        TransformHelper.FindChildByName(transform, "StartGameBtn").gameObject.SetActive(false);
        ShowLeftDayList(int_NewYear, int_NewMonth, 1);
    }

    private void ClearChildren()
    {
        selectClandeItemCtrl = null;
        ModuleManager.Instance.poolManager.CollectObjectByKey(ClandeItem, parent);
    }

    private void ChangeTheme(string value)
    {
        // Redraws the shown month from day 1, which also clears the selection.
        ShowLeftDayList(int_NewYear, int_NewMonth, 1);
    }

    private void OnDestroy()
    {
        // Pairs with the listener added in Start.
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.ChangeTheme, ChangeTheme);
    }

    /// <summary>
    /// Uses the stored year and month with int_NewDay, the day last clicked; paging hides the start
    /// button, so that day always belongs to the month shown.
    /// </summary>
    public void StartGame()
    {
        StaticConstVariable.gameMode = GameMode.Chanllenge;
        // Uses the yyyy-MM-dd format, matching the keys in FinishedDate.
        StaticConstVariable.challengeDateTime = new DateTime(int_NewYear, int_NewMonth, int_NewDay).ToString("yyyy-MM-dd");
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
    }
}
