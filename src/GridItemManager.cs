/*
 * Owns the 9×9 board of GridItemCtrl cells, indexed [x, y], where x selects the column and y the
 * row. Init clones one prefab per saved GridItem and wires each button to GridItemClick.
 * GridItemClick sets the selection, repaints the board and counts the empty cells in the
 * selection's column, row and box; GridFillAnimation later reads these counts. Note edits are
 * pushed as NoteBody entries onto a stack, and PopNote replays the top entry to undo it. The
 * toolbar handlers for tips, erase and note-all act on the selected cell or on the whole board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class GridItemManager : SingletonMono<GridItemManager>
{
    /// <summary>
    /// 9*9个格子
    /// </summary>
    public GridItemCtrl[,] gridItemCtrls = new GridItemCtrl[9, 9];
    /// <summary>
    /// 当前选择格子的item控件脚本
    /// </summary>
    public GridItemCtrl selectGridItemCtrl;

    /// <summary>
    /// Undo stack; each NoteBody holds the note toggles made by one user action.
    /// </summary>
    public Stack<NoteBody> noteBodies = new Stack<NoteBody>();
    WaitForSeconds wait = new WaitForSeconds(0.1f);

    GameWindow gameWindow;

    void Start()
    {
        gameWindow = (GameWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow);

        // Init is scheduled through the time manager with a delay of 1 rather than run inside
        // Start, so the board is built after Start returns.
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => {
            Init();
        }),1);
    }
    void Update()
    {

    }

    private void Init()
    {
        List<GridItem> gridItems = GameWindowManager.Instance.gameWindowData.gridItems;

        GameObject PrefabGridItem = TransformHelper.FindChildByName(transform, "GridItem").gameObject;
        Transform grid = TransformHelper.FindChildByName(transform, "Grid");
        // Every later loop indexes all 81 positions, so gridItems must supply one item for each
        // (x, y) from 0 to 8.
        for (int i = 0; i < gridItems.Count; i++)
        {
            GridItem _gridItem = gridItems[i];

            GameObject cloneGridItem = Instantiate(PrefabGridItem);
            cloneGridItem.transform.SetParent(grid, false);
            cloneGridItem.gameObject.SetActive(true);

            GridItemCtrl gridItemCtrl = cloneGridItem.AddComponent<GridItemCtrl>();
            gridItemCtrl.Init(_gridItem);

            gridItemCtrls[_gridItem.x, _gridItem.y] = gridItemCtrl;
            // The lambda captures the gridItemCtrl local declared in this iteration, so each
            // button reports its own cell.
            cloneGridItem.GetComponent<Button>().onClick.AddListener(() =>
            {
                GridItemClick(gridItemCtrl);
            });
        }

        // Pad digits whose answers are all filled already are hidden right away, subject to the
        // hide-used-number setting.
        for (int i = 1; i < 10; i++)
        {
            IsFillNumberByNumber(i);
        }
    }

    #region 点击后的格子处理
    /// <summary>
    /// 点击后要处理的行为
    /// </summary>
    /// <param name="gridItemCtrl"></param>
    public void GridItemClick(GridItemCtrl gridItemCtrl)
    {
        // The selection is stored first, because the RightAnswer, ClearNote and animation paths
        // later act on selectGridItemCtrl.
        selectGridItemCtrl = gridItemCtrl;
        InitCount();

        #region 颜色恢复
        // Every cell goes back to the normal colours before the selection's own highlights are
        // applied on top.
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                gridItemCtrls[x, y].gridNormalBGColor();
                gridItemCtrls[x, y].girdNormalTextColor();
            }
        }
        #endregion

        #region 当前9个格的颜色
        // The counts include the selected cell when it is empty. A count of 1 therefore means the
        // selection is the only empty cell in that column, row or box.
        List<GridItemCtrl> areaItemCtrls = GetGridItemsColumn(gridItemCtrl.gridItem.x);
        for (int i = 0; i < areaItemCtrls.Count; i++)
        {
            GridItemCtrl _gridItemCtrl = areaItemCtrls[i];
            _gridItemCtrl.girdNineNormalBGColor();
            if (!_gridItemCtrl.gridItem.isFill)
            {
                columnCount++;
            }
        }

        areaItemCtrls = GetGridItemsRow(gridItemCtrl.gridItem.y);
        for (int i = 0; i < areaItemCtrls.Count; i++)
        {
            GridItemCtrl _gridItemCtrl = areaItemCtrls[i];
            _gridItemCtrl.girdNineNormalBGColor();
            if (!_gridItemCtrl.gridItem.isFill)
            {
                rowCount++;
            }
        }

        areaItemCtrls = GetGridItemsByPoint((int)gridItemCtrl.topLeft.x, (int)gridItemCtrl.topLeft.y);
        for (int i = 0; i < areaItemCtrls.Count; i++)
        {
            GridItemCtrl _gridItemCtrl = areaItemCtrls[i];
            _gridItemCtrl.girdNineNormalBGColor();
            if (!_gridItemCtrl.gridItem.isFill)
            {
                gridCount++;
            }
        }
        #endregion

        // A filled cell highlights every other filled cell with the same digit, disables the pad
        // and hides the tips button. It also highlights matching note marks.
        if (gridItemCtrl.gridItem.isFill)
        {
            #region 选中为其他答案为相同格子着色
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    GridItemCtrl _gridItemCtrl = gridItemCtrls[x, y];
                    if (_gridItemCtrl.gridItem.value == gridItemCtrl.gridItem.value && _gridItemCtrl.gridItem.isFill)
                    {
                        _gridItemCtrl.girdSelectOtherBGColor();
                    }
                }
            }
            #endregion

            #region 当选中的是答案时 降低数字键颜色 且提示数字颜色与9宫格颜色相同 隐藏提示按钮
            SingletonMono<NumberItemManager>.Instance.DisableAllNineNumber();

            gridItemCtrl.girdSelectBGColor();
            gridItemCtrl.girdSelectTextColor();

            gameWindow.TipsBtnActive(false);
            #endregion

            #region 9宫格数字上的笔记高亮
            // The colours of all note marks are reset in one pass before the matching marks are
            // lit in a second pass. Without the reset, highlights from an earlier selection would
            // remain.
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {

                    GridItemCtrl _gridItemCtrl = gridItemCtrls[x, y];
                    if (_gridItemCtrl.gridItem.notes != null && _gridItemCtrl.gridItem.notes.Count > 0)
                    {
                        _gridItemCtrl.nineNumberNoteNormalColor();
                    }
                }
            }

            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    GridItemCtrl _gridItemCtrl = gridItemCtrls[x, y];
                    if (_gridItemCtrl.gridItem.notes != null && _gridItemCtrl.gridItem.notes.Count > 0 && _gridItemCtrl.gridItem.notes.Contains(gridItemCtrl.gridItem.value))
                    {
                        _gridItemCtrl.nineNumberNoteSelectColor(gridItemCtrl.gridItem.value);
                    }
                }
            }
            #endregion
        }
        else
        {
            #region 修改9宫格颜色和提示按钮
            // An empty cell enables the pad and shows the tips button.
            SingletonMono<NumberItemManager>.Instance.ActiveAllNineNumber();

            gridItemCtrl.girdSelectNullBGColor();
            gameWindow.TipsBtnActive(true);

            //提示9宫格
            if (rowCount == 1 || columnCount == 1 || gridCount == 1)
            {
                //只有一个不重复
                SingletonMono<NumberItemManager>.Instance.ActiveNumber(gridItemCtrl.gridItem.value);
            }
            #endregion
        }

        //笔城颜色处理
        SingletonMono<NumberItemManager>.Instance.CloseAllNumberBG();
        // In note mode, the pad buttons of digits noted on this cell get their background back;
        // the erase button follows whether the cell has notes.
        if (gridItemCtrl.gridItem.notes != null)
        {
            if (gridItemCtrl.gridItem.notes.Count > 0)
            {
                if (gameWindow.isOpenNote)
                {
                    for (int i = 0; i < gridItemCtrl.gridItem.notes.Count; i++)
                    {
                        int note = gridItemCtrl.gridItem.notes[i];
                        SingletonMono<NumberItemManager>.Instance.GetNumberItemCtrlByNote(note).OpenBGActive(true);
                    }
                }

                gameWindow.EraseActive(true);
            }
            else
            {
                gameWindow.EraseActive(false);
            }
        }
        else
        {
            gameWindow.EraseActive(false);
        }
    }

    #endregion

    #region 行列9格判断是否相等
    /// <summary>
    /// Empty-cell counts for the selection's column, row and box, filled by GridItemClick.
    /// </summary>
    int rowCount;
    int columnCount;
    int gridCount;
    /// <summary>
    /// InitCount is called at the start of every click, so the counts always describe the most
    /// recent selection.
    /// </summary>
    void InitCount()
    {
        rowCount = 0;
        columnCount = 0;
        gridCount = 0;
    }

    /// <summary>
    /// 获取指定x值下的元素 在9宫格中的情况
    /// </summary>
    /// <param name="x">点击格子的x</param>
    /// <returns></returns>
    public List<GridItemCtrl> GetGridItemsColumn(int x)
    {
        List<GridItemCtrl> gridItemColumns = new List<GridItemCtrl>();
        for (int i = 0; i < 9; i++)
        {
            GridItemCtrl gridItemCtrl = gridItemCtrls[x, i];
            gridItemColumns.Add(gridItemCtrl);
        }
        return gridItemColumns;
    }
    /// <summary>
    /// 获取指定y值下的元素 在9宫格中的情况
    /// </summary>
    /// <param name="y">点击格子的y</param>
    /// <returns></returns>
    public List<GridItemCtrl> GetGridItemsRow(int y)
    {
        List<GridItemCtrl> gridItemColumns = new List<GridItemCtrl>();
        for (int i = 0; i < 9; i++)
        {
            GridItemCtrl gridItemCtrl = gridItemCtrls[i, y];
            gridItemColumns.Add(gridItemCtrl);
        }
        return gridItemColumns;
    }

    /// <summary>
    /// 得到以点击元素为xy 的9宫格数组
    /// </summary>
    /// <param name="x">元素的x坐标</param>
    /// <param name="y">元素的y坐标</param>
    /// <returns></returns>
    public List<GridItemCtrl> GetGridItemsByPoint(int x, int y)
    {
        List<GridItemCtrl> gridItemColumns = new List<GridItemCtrl>();

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                GridItemCtrl gridItemCtrl = gridItemCtrls[x + i, y + j];
                gridItemColumns.Add(gridItemCtrl);
            }
        }

        return gridItemColumns;
    }
    #endregion

    #region 工具栏按钮点击
    /// <summary>
    /// 提示按钮点击
    /// </summary>
    public void TipsBtnClick()
    {
        // Needs a selected cell; the tip fills it with its answer through the normal right-answer
        // path.
        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_used_tips_times", null);
        selectGridItemCtrl.RightAnswer();
    }

    /// <summary>
    /// 清除按钮点击
    /// </summary>
    public void EraseBtnClick()
    {
        selectGridItemCtrl.ClearNote();
    }

    /// <summary>
    /// Any push enables the undo button.
    /// </summary>
    public void PushNote(NoteBody noteBody)
    {
        //把Note推入栈
        noteBodies.Push(noteBody);
        gameWindow.RevokeBtnActive(true);
    }

    public void PopNote()
    {
        Print.Log("noteBodies.Count  "+ noteBodies.Count);
        if (noteBodies.Count == 0)
        {
            gameWindow.RevokeBtnActive(false);
            return;
        }

        // Each recorded note is replayed by selecting its cell through GridItemClick, which
        // refreshes the highlights and the pad, and then toggling it with isNote false so the undo
        // is not pushed again.
        NoteBody noteBody = noteBodies.Pop();

        for (int i = 0; i < noteBody.notes.Count; i++)
        {
            Note note = noteBody.notes[i];

            selectGridItemCtrl = note.GridItemCtrl;
            GridItemClick(selectGridItemCtrl);
            selectGridItemCtrl.Note(note.value, false);
        }
        

        // The undo button is disabled once the stack is empty, both here and in the early return
        // above.
        if (noteBodies.Count == 0)
        {
            gameWindow.RevokeBtnActive(false);
            return;
        }
    }

    /// <summary>
    /// 全部笔记按钮点击
    /// </summary>
    public void AllNoteBtnClick()
    {
        MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_used_noteAll_times", null);
        //清除所有笔记
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                GridItemCtrl gridItemCtrl = gridItemCtrls[x, y];
                if (gridItemCtrl.gridItem.notes != null && gridItemCtrl.gridItem.notes.Count > 0)
                {
                    gridItemCtrl.AnswerClearNote();
                }
            }
        }

        for (int y = 0; y < 9; y++)
        {
            for (int x = 0; x < 9; x++)
            {
                GridItemCtrl gridItemCtrl = gridItemCtrls[x, y];
                if (!gridItemCtrl.gridItem.isFill)
                {
                    // A digit i is noted on an unfilled cell when its row, its column and its box
                    // each still hold an unfilled cell whose answer is i. The cell's own answer
                    // always qualifies, because the cell belongs to all three. The break leaves
                    // only the innermost loop, and NoteAll ignores digits already noted.
                    for (int i = 1; i < 10; i++)
                    {
                        foreach (var item1 in GetGridItemsRow(gridItemCtrl.gridItem.y))
                        {
                            foreach (var item2 in GetGridItemsColumn(gridItemCtrl.gridItem.x))
                            {
                                foreach (var item3 in GetGridItemsByPoint((int)gridItemCtrl.topLeft.x, (int)gridItemCtrl.topLeft.y))
                                {
                                    if (!item1.gridItem.isFill && item1.gridItem.value == i && !item2.gridItem.isFill && item2.gridItem.value == i && !item3.gridItem.isFill && item3.gridItem.value == i)
                                    {
                                        NumberItemCtrl numberItemCtrl = SingletonMono<NumberItemManager>.Instance.GetNumberItemCtrlByNote(i);
                                        gridItemCtrl.NoteAll(numberItemCtrl);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // NoteAll switches on pad backgrounds as it goes, so they are all cleared at the end.
        SingletonMono<NumberItemManager>.Instance.CloseAllNumberBG();
    }
    #endregion

    #region   提示动画
    public void GridFillAnimation()
    {
        StartCoroutine(GridFillAnimationIEnumerator());
    }
    /// <summary>
    /// 当有答案属于唯一答案时 高亮9宫格
    /// </summary>
    /// <returns></returns>
    IEnumerator GridFillAnimationIEnumerator()
    {
        List<GridItemCtrl> areaItemCtrls = new List<GridItemCtrl>();

        // Uses the counts from the last GridItemClick. If more than one count is 1, a sound plays
        // for each, and the box takes priority over the column, which takes priority over the row.
        if (rowCount == 1)
        {
            MonoSingleton<ModuleManager>.Instance.audioManger.Play_puzzle_complete();
            areaItemCtrls = GetGridItemsRow(selectGridItemCtrl.gridItem.y);
        }

        if (columnCount == 1)
        {
            MonoSingleton<ModuleManager>.Instance.audioManger.Play_puzzle_complete();
            areaItemCtrls = GetGridItemsColumn(selectGridItemCtrl.gridItem.x);
        }

        if (gridCount == 1)
        {
            MonoSingleton<ModuleManager>.Instance.audioManger.Play_puzzle_complete();
            areaItemCtrls = GetGridItemsByPoint((int)selectGridItemCtrl.topLeft.x, (int)selectGridItemCtrl.topLeft.y);
        }

        // One cell is tinted per frame, so the highlight sweeps across the unit. All of them are
        // then reset to the normal background in a single step.
        for (int i = 0; i < areaItemCtrls.Count; i++)
        {
            areaItemCtrls[i].gridAnimationBGColor();
            yield return null;
        }
        for (int i = 0; i < areaItemCtrls.Count; i++)
        {
            areaItemCtrls[i].gridNormalBGColor();
        }
    }

    /// <summary>
    /// 数字是否在答案里出现过
    /// </summary>
    public void IsFillNumberByNumber(int number)
    {
        // Does nothing unless the hide-used-number setting is on. Otherwise it hides the pad digit
        // once every cell whose answer is that digit is filled; for example, 5 is hidden after the
        // ninth 5 is placed.
        if (!StaticConstVariable.settings.isHideUseNumber) return;
        bool isFill = true;
        for (int y = 0; y < 9; y++)
        {
            for (int x = 0; x < 9; x++)
            {
                GridItemCtrl gridItemCtrl = gridItemCtrls[x, y];
                if (gridItemCtrl.gridItem.value == number)
                {
                    if(!gridItemCtrl.gridItem.isFill)
                    {
                        isFill = false;
                    }
                }
            }
        }

        if (isFill)
        {
            SingletonMono<NumberItemManager>.Instance.DisableNumber(number);
        }
    }

    /// <summary>
    /// 是否胜利
    /// </summary>
    /// <returns></returns>
    public bool isVictory()
    {
        // The game is won only when all 81 cells are filled.
        for (int y = 0; y < 9; y++)
        {
            for (int x = 0; x < 9; x++)
            {
                GridItemCtrl gridItemCtrl = gridItemCtrls[x, y];
                if (gridItemCtrl.gridItem.isFill == false)
                {
                    return false;
                }
            }
        }
        return true;
    }
    #endregion
}
