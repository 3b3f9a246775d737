/*
 * Runs one Sudoku cell on screen: it shows the cell's answer digit, a wrong guess, or up to nine
 * small note marks, and tints its background and text from theme colours. Init must run first; it
 * stores the cell data, works out the 3×3 box origin and restores any saved notes. NumberItemCtrl
 * calls RightAnswer or ErrorAnswer when a digit is pressed, and calls Note in note mode. These
 * methods call into GridItemManager for row, column and box lookups, the undo stack and the
 * victory check. They call NumberItemManager to enable, disable or mark number-pad buttons.
 * numberItemCtrls holds the pad buttons whose digits are currently noted on this cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class GridItemCtrl : MonoBehaviour
{
    /// <summary>
    /// Origin of the 3×3 box that holds this cell, set by Init; for example, cell (4,7) gets (3,6).
    /// </summary>
    public Vector2 topLeft;
    public GridItem gridItem;
    Image bg;
    Text ContentText;
    /// <summary>
    /// One shared 0.05 s delay, used by every step of InitAnimation.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.05f);
    GameWindow gameWindow;
    /// <summary>
    /// 笔记（数字键）控件集合
    /// </summary>
    public List<NumberItemCtrl> numberItemCtrls = new List<NumberItemCtrl>();

    void Awake()
    {
        // Awake caches the background Image and the digit Text, because every colour method and
        // every text update goes through these two fields.
        bg = gameObject.GetComponent<Image>();
        ContentText = TransformHelper.FindChildByName(transform, "ContentText").GetComponent<Text>();
        ContentText.fontSize = StaticConstVariable.gameData.textFontSize;

        gameWindow = (GameWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow);

        // Font-size changes arrive as strings through the game data event; OnDestroy removes this
        // listener so the event does not keep calling a destroyed cell.
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.ChangeFontSize, ChangeTextSize);
    }

    void OnDestroy()
    {
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.RemoveEventListener(EventId.ChangeFontSize, ChangeTextSize);
    }

    /// <summary>
    /// 修改数字字体大小
    /// </summary>
    /// <param name="value"></param>
    void ChangeTextSize(string value)
    {
        // int.Parse throws if the event value is not an integer, and the font size is then left
        // unchanged.
        ContentText.fontSize = int.Parse(value);
    }

    /// <summary>
    /// 无任何情况下 答案为正确
    /// </summary>
    public void RightAnswer()
    {
        //播放声音
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayRight();

        //修改简讯
        ContentText.text = gridItem.value.ToString();
        // Setting isFill before the checks below matters, because isVictory and
        // IsFillNumberByNumber both read it.
        gridItem.isFill = true;
        gridRightAnswerTextColor();

        //清除提示
        NumberItemManager.Instance.DisableAllNineNumber();

        //清除自己的笔记
        AnswerClearNote();

        // The fill animation reads the row, column and box empty counts gathered on the last cell
        // click, so it relies on this cell having been selected through GridItemClick first.
        GridItemManager.Instance.GridFillAnimation();

        //隐藏9宫格中 已经全部使用的数字
        GridItemManager.Instance.IsFillNumberByNumber(gridItem.value);

        //检测游戏是否成功
        if (GridItemManager.Instance.isVictory())
        {
            // Victory opens the result window and then calls GameWindowManager.Write.
            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.VictoryWindow);
            GameWindowManager.Instance.Write();
        }
    }

    /// <summary>
    /// 答案为错误
    /// </summary>
    /// <param name="errorValue">错误的值</param>
    public void ErrorAnswer(int errorValue)
    {
        ///增加错误数
        GameWindowManager.Instance.gameWindowData.errorCount++;
        // The error count is raised before the limit check, so with canErrorCount 3 the third
        // wrong digit opens the end window.
        MonoSingleton<ModuleManager>.Instance.audioManger.PlayError();

        //如果错误次数大于等于最大 打开错误界面
        if (GameWindowManager.Instance.gameWindowData.errorCount >= GameWindowManager.Instance.gameWindowData.canErrorCount)
        {
            // Both branches save through Write; the only difference is the window opened,
            // GameOverWindow when isOpenAdv is set and FailWindow otherwise.
            if (MonoSingleton<ModuleManager>.Instance.advManager.isOpenAdv == true)
            {
                MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.GameOverWindow);
                GameWindowManager.Instance.Write();
            }
            else
            {
                MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.FailWindow);
                GameWindowManager.Instance.Write();
            }
        }

        // The wrong digit is shown only for now; the scheduled task below clears it again unless
        // the cell has been filled by then.
        ContentText.text = errorValue.ToString();

        girdErrorBGColor();
        girdErrorTextColor();

        // Every cell in this row, column and box whose solution is the wrong digit gets the red
        // text colour, which gridTextErrorRedColor applies only when the error-tips setting is on.
        List<GridItemCtrl> gridItemCtrls = GridItemManager.Instance.GetGridItemsRow(gridItem.y);
        for (int i = 0; i < gridItemCtrls.Count; i++)
        {
            if (gridItemCtrls[i].gridItem.value == errorValue)
            {
                gridItemCtrls[i].gridTextErrorRedColor();
            }
        }
        gridItemCtrls = GridItemManager.Instance.GetGridItemsColumn(gridItem.x);
        for (int i = 0; i < gridItemCtrls.Count; i++)
        {
            if (gridItemCtrls[i].gridItem.value == errorValue)
            {
                gridItemCtrls[i].gridTextErrorRedColor();
            }
        }
        gridItemCtrls = GridItemManager.Instance.GetGridItemsByPoint((int)topLeft.x, (int)topLeft.y);
        for (int i = 0; i < gridItemCtrls.Count; i++)
        {
            if (gridItemCtrls[i].gridItem.value == errorValue)
            {
                gridItemCtrls[i].gridTextErrorRedColor();
            }
        }

        // Vibration depends on the player's shake setting.
        if (StaticConstVariable.settings.isShake)
        {
            //震动效果
            Handheld.Vibrate();
        }

        // After 1000 of the time manager's units, this restores the normal colours and clears the
        // text, undoing every highlight set above; a right digit entered meanwhile stays shown.
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
        {
            // The background always returns to normal; the text returns to the answer colour if
            // the cell is filled, or to the normal colour with an empty string if it is not.
            gridNormalBGColor();
            if (gridItem.isFill)
            {
                gridRightAnswerTextColor();
            }
            else
            {
                girdNormalTextColor();
                ContentText.text = "";
            }

            // The same three lookups as above are repeated here, so each red highlight goes back
            // to the normal text colour.
            List<GridItemCtrl> _gridItemCtrls = GridItemManager.Instance.GetGridItemsRow(gridItem.y);
            for (int i = 0; i < _gridItemCtrls.Count; i++)
            {
                if (_gridItemCtrls[i].gridItem.value == errorValue)
                {
                    _gridItemCtrls[i].girdNormalTextColor();
                }
            }
            _gridItemCtrls = GridItemManager.Instance.GetGridItemsColumn(gridItem.x);
            for (int i = 0; i < _gridItemCtrls.Count; i++)
            {
                if (_gridItemCtrls[i].gridItem.value == errorValue)
                {
                    _gridItemCtrls[i].girdNormalTextColor();
                }
            }
            _gridItemCtrls = GridItemManager.Instance.GetGridItemsByPoint((int)topLeft.x, (int)topLeft.y);
            for (int i = 0; i < _gridItemCtrls.Count; i++)
            {
                if (_gridItemCtrls[i].gridItem.value == errorValue)
                {
                    _gridItemCtrls[i].girdNormalTextColor();
                }
            }
        }), 1000);
    }

    /// <summary>
    /// 笔记
    /// </summary>
    /// <param name="numberItemCtrl">数值</param>
    public void Note(NumberItemCtrl numberItemCtrl,bool isNote = true)
    {
        // The notes list may be null on cells loaded without notes, so it is created on first use.
        if (gridItem.notes == null)
        {
            gridItem.notes = new List<int>();
        }

        int note = numberItemCtrl.value;
        // Note toggles: a digit that is not yet noted is added and its mark is shown, and a digit
        // that is already noted is removed and its mark is hidden. Each mark is the child named
        // after the digit, and it is made visible through its CanvasGroup alpha.
        if (gridItem.notes.Contains(note) == false)
        {
            gridItem.notes.Add(note);
            TransformHelper.FindChildByName(transform, note.ToString()).GetComponent<CanvasGroup>().alpha = 1;

            // The pressed pad button's background shows that this digit is noted on the selected
            // cell.
            numberItemCtrl.OpenBGActive(true);

            // When isNote is false the call comes from GridItemManager.PopNote replaying an undo,
            // so nothing is pushed and the undo stack does not grow again.
            if (isNote == true)
            {
                // isFill records the state after this action; replaying it through Note toggles
                // the mark back.
                Note _note = new Note { GridItemCtrl = this, value = numberItemCtrl, isFill = true };
                NoteBody noteBody = new NoteBody();
                noteBody.notes.Add(_note);
                GridItemManager.Instance.PushNote(noteBody);
            }

            // numberItemCtrls is kept in step with gridItem.notes, because ClearNote builds its
            // undo record from this list.
            numberItemCtrls.Add(numberItemCtrl);
        }
        else
        {
            gridItem.notes.Remove(note);
            TransformHelper.FindChildByName(transform, note.ToString()).GetComponent<CanvasGroup>().alpha = 0;

            numberItemCtrl.OpenBGActive(false);

            if (isNote == true)
            {
                // isFill false records that this toggle removed the mark; replaying it through
                // Note adds the mark back.
                Note _note = new Note { GridItemCtrl = this, value = numberItemCtrl, isFill = false };

                NoteBody noteBody = new NoteBody();
                noteBody.notes.Add(_note);
                GridItemManager.Instance.PushNote(noteBody);
            }

            numberItemCtrls.Remove(numberItemCtrl);
        }

        // The erase button stays enabled only while this cell has at least one note.
        if (gridItem.notes.Count > 0)
        {
            gameWindow.EraseActive(true);
        }
        else
        {
            gameWindow.EraseActive(false);
        }
    }

    /// <summary>
    /// 全部笔记
    /// </summary>
    /// <param name="numberItemCtrl">数值</param>
    public void NoteAll(NumberItemCtrl numberItemCtrl)
    {
        // NoteAll only ever adds. A digit that is already noted is skipped, no undo entry is
        // pushed and the erase button is not touched.
        if (gridItem.notes == null)
        {
            gridItem.notes = new List<int>();
        }

        int note = numberItemCtrl.value;
        if (gridItem.notes.Contains(note) == false)
        {
            gridItem.notes.Add(note);
            TransformHelper.FindChildByName(transform, note.ToString()).GetComponent<CanvasGroup>().alpha = 1;

            numberItemCtrl.OpenBGActive(true);

            numberItemCtrls.Add(numberItemCtrl);
        }
    }

    /// <summary>
    /// 初始化笔记
    /// </summary>
    /// <param name="note"></param>
    void InitNote(int note)
    {
        // InitNote restores the visuals and the pad-button list for a note already in
        // gridItem.notes; it does not add the digit to the data again.
        if (gridItem.notes == null)
        {
            gridItem.notes = new List<int>();
        }

        TransformHelper.FindChildByName(transform, note.ToString()).GetComponent<CanvasGroup>().alpha = 1;

        // The pad button comes from NumberItemManager by digit, so the pad must already be built
        // when Init runs.
        numberItemCtrls.Add(NumberItemManager.Instance.GetNumberItemCtrlByNote(note));
    }

    /// <summary>
    /// 当前格子的笔记全部清除
    /// </summary>
    public void ClearNote()
    {
        // With no notes list there is nothing to clear, and no undo entry is pushed.
        if (gridItem.notes == null)
        {
            return;
        }

        NoteBody noteBody = new NoteBody();

        for (int i = 0; i < numberItemCtrls.Count; i++)
        {
            // Each current mark is recorded with isFill true; undo replays Note on a cell that has
            // just been cleared, so each mark is added back.
            Note _note = new Note { GridItemCtrl = this, value = numberItemCtrls[i], isFill = true };
            noteBody.notes.Add(_note);
        }
        // The undo body is pushed before the clear, because the clear empties numberItemCtrls, the
        // list the body was built from.
        GridItemManager.Instance.PushNote(noteBody);
        AnswerClearNote();
    }

    /// <summary>
    /// Clears this cell's note data and hides all nine marks. It also switches off the background
    /// of every pad button, not just those noted here.
    /// </summary>
    public void AnswerClearNote()
    {
        if (gridItem.notes != null)
        {
            gridItem.notes.Clear();
        }

        if (numberItemCtrls != null)
        {
            numberItemCtrls.Clear();
        }


        // Digits 1 to 9 each map to a child object of the same name.
        for (int i = 1; i < 10; i++)
        {
            TransformHelper.FindChildByName(transform, i.ToString()).GetComponent<CanvasGroup>().alpha = 0;
        }
        NumberItemManager.Instance.CloseAllNumberBG();
    }



    #region 初始化
    public void Init(GridItem gridItem)
    {
        // The GridItem reference is stored, not copied, so isFill and notes changes made through
        // this control change the same object that GameWindowManager holds.
        this.gridItem = gridItem;

        #region 初始化9宫格
        // Picks the box origin by splitting x and y into the bands 0–2, 3–5 and 6–8. A coordinate
        // outside 0–8 matches no branch and leaves topLeft as it was.
        if (gridItem.x >= 0 && gridItem.x < 3)
        {
            if (gridItem.y >= 0 && gridItem.y < 3)
            {
                this.topLeft = new Vector2(0, 0);
            }
            else if (gridItem.y >= 3 && gridItem.y < 6)
            {   
                this.topLeft = new Vector2(0, 3);
            }
            else if (gridItem.y >= 6 && gridItem.y < 9)
            {
                this.topLeft = new Vector2(0, 6);
            }
        }
        else if (gridItem.x >= 3 && gridItem.x < 6)
        {
            if (gridItem.y >= 0 && gridItem.y < 3)
            {
                this.topLeft = new Vector2(3, 0);
            }
            else if (gridItem.y >= 3 && gridItem.y < 6)
            {
                this.topLeft = new Vector2(3, 3);
            }
            else if (gridItem.y >= 6 && gridItem.y < 9)
            {
                this.topLeft = new Vector2(3, 6);
            }
        }
        else if (gridItem.x >= 6 && gridItem.x < 9)
        {
            if (gridItem.y >= 0 && gridItem.y < 3)
            {
                this.topLeft = new Vector2(6, 0);
            }
            else if (gridItem.y >= 3 && gridItem.y < 6)
            {
                this.topLeft = new Vector2(6, 3);
            }
            else if (gridItem.y >= 6 && gridItem.y < 9)
            {
                this.topLeft = new Vector2(6, 6);
            }
        }
        #endregion

        #region 初始化笔记
        // Saved notes are shown again through InitNote, one digit at a time.
        if (gridItem.notes != null && gridItem.notes.Count > 0)
        {
            for (int i = 0; i < gridItem.notes.Count; i++)
            {
                InitNote(gridItem.notes[i]);
            }
        }
        #endregion

        // Cells already filled when loaded show their answer and play the bounce animation; empty
        // cells start with blank text.
        if (gridItem.isFill == true)
        {
            this.ContentText.text = this.gridItem.value.ToString();
            StartCoroutine(InitAnimation());
        }
        else
        {
            this.ContentText.text = "";
        }
    }
    #endregion

    /// <summary>
    /// ClearText and SetActive switch the cell between empty and filled. They change only isFill
    /// and the shown text, not the colours.
    /// </summary>
    public void ClearText()
    {
        this.gridItem.isFill = false;
        this.ContentText.text = "";
    }
    public void SetActive()
    {
        this.gridItem.isFill = true;
        this.ContentText.text = this.gridItem.value.ToString();
    }


    /// <summary>
    /// A short bounce: it alternates between scale 1.2 at y +20 and scale 0.8 at y −20 twice, 0.05
    /// s per step. It then settles at scale 1 at the local origin, about 0.2 s in all.
    /// </summary>
    IEnumerator InitAnimation()
    {
        this.ContentText.transform.localScale = Vector3.one * 1.2f;
        this.ContentText.transform.localPosition = new Vector3(0, 20);
        yield return wait;

        this.ContentText.transform.localScale = Vector3.one * 0.8f;
        this.ContentText.transform.localPosition = new Vector3(0, -20);
        yield return wait;

        this.ContentText.transform.localScale = Vector3.one * 1.2f;
        this.ContentText.transform.localPosition = new Vector3(0, 20);
        yield return wait;

        this.ContentText.transform.localScale = Vector3.one * 0.8f;
        this.ContentText.transform.localPosition = new Vector3(0, -20);
        yield return wait;

        this.ContentText.transform.localScale = Vector3.one * 1f;
        this.ContentText.transform.localPosition = new Vector3(0, 0);
    }

    #region 颜色切換
    public void gridNormalBGColor()
    {
        bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.gridNormalBGColor);
    }

    public void girdNineNormalBGColor()
    {
        // The row, column and box tint is applied only when the matching setting is on; otherwise
        // the cell keeps whatever colour it had.
        if (!StaticConstVariable.settings.isRowClumnArea) return;
        bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdNineNormalBGColor);
    }


    public void girdSelectNullBGColor()
    {
        bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdSelectNullBGColor);
    }


    public void girdErrorBGColor()
    {
        bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdErrorBGColor);
    }

    
    public void girdNormalTextColor()
    {
        ContentText.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdNormalTextColor);
    }


    public void girdErrorTextColor()
    {
        ContentText.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdErrorTextColor);
    }

    public void gridTextErrorRedColor()
    {
        // Red error text is applied only when the error-tips setting is on.
        if(!StaticConstVariable.settings.isErrorTips) return;
        ContentText.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.gridTextErrorRedColor);
    }

    
    public void girdSelectTextColor()
    {
        ContentText.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdSelectTextColor);
    }


    public void girdSelectBGColor()
    {
        bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdSelectBGColor);
    }

    
    public void girdSelectOtherBGColor()
    {
        // Same-digit highlighting is applied only when the same-number setting is on.
        if (!StaticConstVariable.settings.isSameNumber) return;
        bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdSelectOtherBGColor);
    }

    public void gridAnimationBGColor()
    {
        bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.gridAnimationBGColor);
    }

    public void gridRightAnswerTextColor()
    {
        ContentText.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.rightAnswerTextColor);
    }

    /// <summary>
    /// 九宫格数字上面笔记高亮
    /// </summary>
    public void nineNumberNoteSelectColor(int note)
    {
        // A note mark is highlighted only while note mode is open and the same-note setting is on.
        // The mark is the child named after the digit, read here as a Text.
        if (!gameWindow.isOpenNote) return;
        if (!StaticConstVariable.settings.isSameNote) return;

        Text text = TransformHelper.FindChildByName(transform, note.ToString()).GetComponent<Text>();
        text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.nineNumberNoteSelectColor);
    }

    /// <summary>
    /// 九宫格数字上面笔记置为普通状态
    /// </summary>
    public void nineNumberNoteNormalColor()
    {
        // Resets the text colour of all nine marks, noted or not, to the normal grid text colour.
        for (int i = 1; i < 10; i++)
        {
            Text text = TransformHelper.FindChildByName(transform, i.ToString()).GetComponent<Text>();
            text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.girdNormalTextColor);
        }
    }
    #endregion
}
