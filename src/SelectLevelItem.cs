/*
 * One difficulty tab label. Awake caches the Text on this object and the Image of its "Line"
 * child. Select applies the theme's selected color at size 70 with the underline, and UnSelect the
 * plain icon color at size 50 without it.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelItem : MonoBehaviour
{
    private Text text;
    private Image line;

    private void Awake()
    {
        text = GetComponent<Text>();
        line = TransformHelper.FindChildByName(transform, "Line").GetComponent<Image>();
    }

    public void Select()
    {
        // Colors are read from ThemeManager on every call, so calling again after a theme switch
        // repaints with the new theme.
        text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.selectIconColor);
        line.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.selectIconColor);
        text.fontSize = 70;
        line.gameObject.SetActive(true);
    }

    public void UnSelect()
    {
        text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.iconColor);
        line.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.iconColor);
        text.fontSize = 50;
        line.gameObject.SetActive(false);
    }
}
