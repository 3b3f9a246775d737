/*
 * Represents one font-size option. Select and UnSelect swap its background and "Aa" icon colors
 * between white and selectColor. ChangeFont stores fontSize in the game data, saves it and
 * dispatches ChangeFontSize with the size as text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ChangeFontItemCtrl : MonoBehaviour
{
    private Image bg;
    private Image fontBG;
    public Color selectColor;
    public int fontSize = 40;

    void Start()
    {
        bg = GetComponent<Image>();
        fontBG = Helper.TransformHelper.FindChildByName(transform, "Aa").GetComponent<Image>();
    }

    public void Select()
    {
        bg.color = selectColor;
        fontBG.color = Color.white;
    }

    public void UnSelect()
    {
        bg.color = Color.white;
        fontBG.color = selectColor;
    }

    public void ChangeFont()
    {
        StaticConstVariable.gameData.textFontSize = fontSize;
        ModuleManager.Instance.gameDataMgr.Write(true);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.ChangeFontSize, StaticConstVariable.gameData.textFontSize.ToString());
    }
}
