/*
 * Runs a scripted four-step tutorial on the game board. Init caches the InfoText label and the
 * Finger pointer and schedules Step1 after 500 on the time manager. Step1 copies the cell and
 * number-pad controllers from GridItemManager and NumberItemManager into fields that the later
 * steps use. Steps 1 to 3 each select a cell, fill the rest of its row, column or box, clear every
 * cell and number listener, and attach one listener to the target cell and one to the matching
 * number button, which schedules the next step after 1000. Step4 shows an elimination example and
 * ends by opening TutorialFinishWindow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialManager : SingletonMono<TutorialManager> {

    private GameWindowData gameWindowData;
    private GridItemCtrl[,] gridItemCtrls;
    private List<NumberItemCtrl> numberItemCtrls;
    private Text infoText;
    private GameObject finger;

    private int index = 1;

    public void Init(GameWindowData gameWindowData) {
        this.gameWindowData = gameWindowData;
        // Both children are found under this object's transform, so InfoText and Finger must sit
        // below it.
        infoText = Helper.TransformHelper.FindChildByName(this.transform, "InfoText").GetComponent<Text>();
        finger = Helper.TransformHelper.FindChildByName(this.transform, "Finger").gameObject;
        ModuleManager.Instance.timeManager.AddSchedule(delegate { Step1(); }, 500);
        
    }

    private void Step1() {
        this.index = 1;
        // These references are taken here, so Step1 must run before Steps 2 to 4, which use them.
        this.gridItemCtrls = GridItemManager.Instance.gridItemCtrls;
        this.numberItemCtrls = NumberItemManager.Instance.numberItemCtrls;
        //step1 第一步 显示行
        GridItemManager.Instance.selectGridItemCtrl = gridItemCtrls[4, 4];
        // The row is chosen from the cell's gridItem.y; its entry at index 4 becomes the one to
        // solve.
        List<GridItemCtrl> row = GridItemManager.Instance.GetGridItemsRow(GridItemManager.Instance.selectGridItemCtrl.gridItem.y);
        GridItemManager.Instance.GridItemClick(GridItemManager.Instance.selectGridItemCtrl);
        // All 81 cell listeners are removed, so only the cell given a listener below reacts.
        RemoveButtonListener();
        for (int i = 0; i < row.Count; i++) {
            GridItemCtrl gridItemCtrl = row[i];
            if (i == 4) {
                finger.gameObject.SetActive(true);
                finger.transform.localPosition = new Vector3(0, 153, 0);
                infoText.text = "行（row）\n数独游戏棋盘中，横向的9个格子被称为行，棋盘共包含9行，每行都由不重复的1 - 9组成。\n填入正确数字完成该行。";
                gridItemCtrl.GetComponent<Button>().onClick.AddListener(() => {
                    GridItemManager.Instance.GridItemClick(gridItemCtrl);
                    // After the target cell is tapped, the pointer moves down to the number pad.
                    finger.transform.localPosition = new Vector3(-148, -639, 0);
                });
            } else {
                // Every other cell in the row shows its answer, leaving a single gap.
                gridItemCtrl.RightAnswer();
            }
        }
        //设置点击事件
        RemoveNumberListener();
        for (int i = 0; i < numberItemCtrls.Count; i++) {
            NumberItemCtrl numberItemCtrl = numberItemCtrls[i];
            // Only the button whose value equals the selected cell's value gets a listener; the
            // others stay silent after RemoveNumberListener, and if none matches, no next step is
            // scheduled.
            if (numberItemCtrl.value == GridItemManager.Instance.selectGridItemCtrl.gridItem.value) {
                numberItemCtrl.GetComponent<Button>().onClick.AddListener(() => {
                    numberItemCtrl.ButtonClick();
                    // Step2 runs 1000 later through the time manager, not inside this click.
                    ModuleManager.Instance.timeManager.AddSchedule(delegate { Step2(); }, 1000);
                });
            }
        }
    }

    private void Step2() {
        this.index = 2;
        //step2 第二步 显示列
        GridItemManager.Instance.selectGridItemCtrl = gridItemCtrls[4, 3];
        // The column comes from gridItem.x; as in Step1, one entry (index 3 here) is left as the
        // gap.
        List<GridItemCtrl> column = GridItemManager.Instance.GetGridItemsColumn(GridItemManager.Instance.selectGridItemCtrl.gridItem.x);
        GridItemManager.Instance.GridItemClick(GridItemManager.Instance.selectGridItemCtrl);
        RemoveButtonListener();
        for (int i = 0; i < column.Count; i++) {
            GridItemCtrl gridItemCtrl = column[i];
            if (i == 3) {
                finger.gameObject.SetActive(true);
                finger.transform.localPosition = new Vector3(0, 290, 0);
                infoText.text = "列（Column）\n数独游戏棋盘中，纵向的9个格子被称为列，棋盘共包含9列，每列都由不重复的1 - 9组成。\n填入正确数字完成该列。";
                gridItemCtrl.GetComponent<Button>().onClick.AddListener(() => {
                    GridItemManager.Instance.GridItemClick(gridItemCtrl);
                    finger.transform.localPosition = new Vector3(-261, -639, 0);
                });
            } else {
                gridItemCtrl.RightAnswer();
            }
        }
        //设置点击事件
        RemoveNumberListener();
        for (int i = 0; i < numberItemCtrls.Count; i++) {
            NumberItemCtrl numberItemCtrl = numberItemCtrls[i];
            if (numberItemCtrl.value == GridItemManager.Instance.selectGridItemCtrl.gridItem.value) {
                numberItemCtrl.GetComponent<Button>().onClick.AddListener(() => {
                    numberItemCtrl.ButtonClick();
                    ModuleManager.Instance.timeManager.AddSchedule(delegate { Step3(); }, 1000);
                });
            }
        }
    }

    private void Step3() {
        this.index = 3;
        //step3 第三步 显示宫 EGridItemType.Nine
        GridItemManager.Instance.selectGridItemCtrl = gridItemCtrls[1, 7];
        // The box is found from the selected cell's topLeft, cast to int, rather than from its row
        // or column.
        List<GridItemCtrl> nineItem = GridItemManager.Instance.GetGridItemsByPoint((int)GridItemManager.Instance.selectGridItemCtrl.topLeft.x, (int)GridItemManager.Instance.selectGridItemCtrl.topLeft.y);
        GridItemManager.Instance.GridItemClick(GridItemManager.Instance.selectGridItemCtrl);

        RemoveButtonListener();
        for (int i = 0; i < nineItem.Count; i++) {
            GridItemCtrl gridItemCtrl = nineItem[i];
            if (i == 4) {
                finger.gameObject.SetActive(true);
                finger.transform.localPosition = new Vector3(-338, -158, 0);
                infoText.text = "宫（Block）\n数独游戏棋盘中，用粗浅隔开的3x3格子被称为宫，棋盘共包含9个宫，每个宫都由不重复的1 - 9组成。\n填入正确数字完成该宫";
                gridItemCtrl.GetComponent<Button>().onClick.AddListener(() => {
                    GridItemManager.Instance.GridItemClick(gridItemCtrl);
                    finger.transform.localPosition = new Vector3(-384, -639, 0);
                });
            } else {
                gridItemCtrl.RightAnswer();
            }
        }
         //设置点击事件
        RemoveNumberListener();
        for (int i = 0; i < numberItemCtrls.Count; i++) {
            NumberItemCtrl numberItemCtrl = numberItemCtrls[i];
            if (numberItemCtrl.value == GridItemManager.Instance.selectGridItemCtrl.gridItem.value) {
                numberItemCtrl.GetComponent<Button>().onClick.AddListener(() => {
                    numberItemCtrl.ButtonClick();
                    // ClearText runs first, so every cell's text and background are reset before
                    // Step4 draws the elimination example.
                    ModuleManager.Instance.timeManager.AddSchedule(delegate {
                        ClearText();
                        Step4();
                    }, 1000);
                });
            }
        }
    }

    private void Step4() {
        // Both listener sets are cleared, so only the two listeners added in this step respond.
        RemoveButtonListener();
        RemoveNumberListener();
        //摒除
        gridItemCtrls[3, 3].SetActive();
        gridItemCtrls[5, 3].SetActive();
        gridItemCtrls[3, 5].SetActive();
        gridItemCtrls[4, 5].SetActive();
        gridItemCtrls[5, 5].SetActive();

        GridItemManager.Instance.selectGridItemCtrl = gridItemCtrls[4, 4];
        List<GridItemCtrl> nineItem = GridItemManager.Instance.GetGridItemsByPoint((int)GridItemManager.Instance.selectGridItemCtrl.topLeft.x, (int)GridItemManager.Instance.selectGridItemCtrl.topLeft.y);
        for (int i = 0; i < nineItem.Count; i++) {
            // The box around [4, 4] gets the normal box colour, and its row below gets the error
            // colour.
            nineItem[i].girdNineNormalBGColor();
        }

        List<GridItemCtrl> row = GridItemManager.Instance.GetGridItemsRow(GridItemManager.Instance.selectGridItemCtrl.gridItem.y);
        for (int i = 0; i < row.Count; i++) {
            row[i].girdErrorBGColor();
        }
        finger.transform.localPosition = new Vector3(-16, 255, 0);

        gridItemCtrls[0, 4].SetActive();
        gridItemCtrls[0, 4].girdSelectBGColor();
        gridItemCtrls[0, 4].girdSelectTextColor();

        // [4, 3] is highlighted as the target; tapping it only sets selectGridItemCtrl, without
        // calling GridItemClick.
        gridItemCtrls[4, 3].girdSelectOtherBGColor();

        gridItemCtrls[4, 3].GetComponent<Button>().onClick.AddListener(() => {
            GridItemManager.Instance.selectGridItemCtrl = gridItemCtrls[4, 3];
            finger.transform.localPosition = new Vector3(-280, -639, 0);
        });

        // The number button is picked by list index 2, not by value; tapping it enters the number
        // and opens TutorialFinishWindow.
        numberItemCtrls[2].setActive();
        numberItemCtrls[2].GetComponent<Button>().onClick.AddListener(() => {
            numberItemCtrls[2].ButtonClick();
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.TutorialFinishWindow);
        });
        infoText.text = "解题方法--摒除\n观察右上角的宫，宫内必须有一个数字3，而红色区域不可能填3，\n那么在空白单元格中填入正确答案。";
    }

    private void RemoveButtonListener() {
        // Walks the full 9 by 9 board, so gridItemCtrls must have that size.
        for (int i = 0; i < 9; i++) {
            for (int j = 0; j < 9; j++) {
                gridItemCtrls[i, j].GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }
    }

    private void RemoveNumberListener() {
        for (int i = 0; i < numberItemCtrls.Count; i++) {
            numberItemCtrls[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }

    private void ClearText() {
        for (int i = 0; i < 9; i++) {
            for (int j = 0; j < 9; j++) {
                GridItemCtrl gridItemCtrl = gridItemCtrls[i, j];
                // Clears each cell's text and resets its background to the normal colour.
                gridItemCtrl.ClearText();
                gridItemCtrl.gridNormalBGColor();
            }
        }
    }
}
