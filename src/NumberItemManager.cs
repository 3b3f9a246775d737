/*
 * Builds the nine number-pad buttons and gives grid cells access to them by digit. The list index
 * is always digit − 1, so digit 1 is at index 0. Other scripts call this class to enable or
 * disable every button at once, to clear the note backgrounds, or to hide a digit that has been
 * used up.
 */
using System.Collections.Generic;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class NumberItemManager : SingletonMono<NumberItemManager>
{
    public List<NumberItemCtrl> numberItemCtrls = new List<NumberItemCtrl>();

    void Start()
    {
        // The pad is built in Start, and GridItemCtrl.Init calls GetNumberItemCtrlByNote when it
        // restores notes.
        Init();
    }

    void Init()
    {
        GameObject PrefabNumberItem = TransformHelper.FindChildByName(transform, "NumberItem").gameObject;
        for (int i = 1; i <= 9; i++)
        {
            GameObject cloneNumberItem = Instantiate(PrefabNumberItem);
            cloneNumberItem.transform.SetParent(transform, false);
            cloneNumberItem.gameObject.SetActive(true);

            // The NumberItemCtrl goes on the clone's child named "Number", so its parent is the
            // clone root, whose Image and CanvasGroup the control uses.
            var numberItemCtrl = TransformHelper.FindChildByName(cloneNumberItem.transform, "Number").gameObject.AddComponent<NumberItemCtrl>();
            numberItemCtrl.SetValue(i);
            numberItemCtrls.Add(numberItemCtrl);
        }

        // After a delay of 250 on the time manager, every button is disabled, so the pad starts
        // locked until a cell is selected.
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
        {
            DisableAllNineNumber();
        }),250);
    }

    /// <summary>
    /// 关闭九宫格所有数字
    /// </summary>
    public void DisableAllNineNumber()
    {
        for (int i = 0; i < numberItemCtrls.Count; i++)
        {
            numberItemCtrls[i].setDisable();
        }
    }

    /// <summary>
    /// 是能所有数字
    /// </summary>
    public void ActiveAllNineNumber()
    {
        for (int i = 0; i < numberItemCtrls.Count; i++)
        {
            numberItemCtrls[i].setActive();
        }
    }

    /// <summary>
    /// 关闭所有数字的背景
    /// </summary>
    public void CloseAllNumberBG()
    {
        for (int i = 0; i < numberItemCtrls.Count; i++)
        {
            numberItemCtrls[i].OpenBGActive(false);
        }
    }

    /// <summary>
    /// 激活9宫格数字里的数字
    /// </summary>
    /// <param name="number"></param>
    public void ActiveNumber(int number)
    {
        // Only when the highlight-only-number setting is on: all buttons are disabled and then
        // just the given digit is enabled again.
        if(!StaticConstVariable.settings.isHighLightOnlyNumber) return;

        DisableAllNineNumber();
        GetNumberItemCtrlByNote(number).setActive();
    }


    /// <summary>
    /// 根据笔记获取9宫格数字脚本
    /// </summary>
    /// <param name="note"></param>
    /// <returns></returns>
    public NumberItemCtrl GetNumberItemCtrlByNote(int note)
    {
        // Valid only for 1 to 9; 0 or 10 fall outside the list and throw.
        return numberItemCtrls[note - 1];
    }

    /// <summary>
    /// 隐藏已全部使用的数字
    /// </summary>
    public void DisableNumber(int number)
    {
        GetNumberItemCtrlByNote(number).Hide();
    }
}
