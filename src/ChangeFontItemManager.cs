/*
 * Keeps exactly one ChangeFontItemCtrl child highlighted and applies its font size.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ChangeFontItemManager : SingletonMono<ChangeFontItemManager>
{
    private ChangeFontItemCtrl[] changeFontItemCtrls;

    void Start()
    {
        changeFontItemCtrls = GetComponentsInChildren<ChangeFontItemCtrl>();
    }

    public void ChangeFontSize(int index)
    {
        Select(index);
    }

    private void Select(int index)
    {
        for (int i = 0; i < changeFontItemCtrls.Length; i++)
        {
            changeFontItemCtrls[i].UnSelect();
        }

        // index follows the child order collected in Start (ThemeWindow passes 0, 1 or 2) and must
        // lie within that array.
        changeFontItemCtrls[index].Select();
        changeFontItemCtrls[index].ChangeFont();
    }

}
