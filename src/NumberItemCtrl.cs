/*
 * Drives one number-pad button for a digit from 1 to 9. A press either toggles that digit as a
 * note on the selected cell or checks it as the cell's answer, depending on note mode. The
 * parent's Image marks the digit as noted on the selected cell, and the parent's CanvasGroup hides
 * the button entirely.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberItemCtrl : MonoBehaviour
{
    public int value;
    Text text;
    public Button button;
    Image selectParent;

    GameWindow gameWindow;

    /// <summary>
    /// 设置该控件代表的值
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(int value)
    {
        // SetValue must run before any other method, because it caches the window, the components
        // and the parent Image that the other methods use.
        gameWindow = (GameWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow);

        selectParent = transform.parent.gameObject.GetComponent<Image>();
        button = gameObject.GetComponent<Button>();
        text = gameObject.GetComponent<Text>();
        this.value = value;
        text.text = value.ToString();
        button.onClick.AddListener(() =>
        {
            ButtonClick();
        });
    }

    /// <summary>
    /// 当前ui按钮被点击时的处理
    /// </summary>
    public void ButtonClick()
    {
        // Expects a cell to be selected. The pad is disabled until GridItemClick enables it for an
        // empty cell.
        GridItemCtrl gridItemCtrl = SingletonMono<GridItemManager>.Instance.selectGridItemCtrl;

        if (gameWindow.isOpenNote)
        {
            gridItemCtrl.Note(this,true);
        }
        else
        {
            // Outside note mode the digit is compared with the cell's stored solution; a mismatch
            // counts as an error.
            if (gridItemCtrl.gridItem.value == value)
            {
                //正确
                gridItemCtrl.RightAnswer();
            }
            else
            {
                //错误
                gridItemCtrl.ErrorAnswer(value);
            }
        }
    }

    /// <summary>
    /// 笔记打开或关闭
    /// </summary>
    /// <param name="active"></param>
    public void OpenBGActive(bool active)
    {
        selectParent.enabled = active;
    }

    #region 颜色
    public void nineNumberNormalTextColor()
    {
        text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.nineNumberNormalTextColor);
    }

    /// <summary>
    /// 关闭九宫格数字
    /// </summary>
    public void setDisable()
    {
        // setDisable and setActive change only whether the button can be clicked; Hide fades the
        // whole parent out.
        button.interactable = false;
    }

    /// <summary>
    /// 开启九宫格数字
    /// </summary>
    public void setActive()
    {
        button.interactable = true;
    }

    /// <summary>
    /// 隐藏九宫格数字
    /// </summary>
    public void Hide()
    {
        selectParent.GetComponent<CanvasGroup>().alpha = 0;
    }
    #endregion
}
