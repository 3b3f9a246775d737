/*
 * One navigation slot whose icon image and Text child are tinted with the theme's selected or
 * normal icon color; NavigationBar decides which one applies, and a theme change repaints it
 * through NavigationBar.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class NavigationItem : MonoBehaviour
{
	private Image image;
	private Text text;
	private void Awake()
	{
		image = GetComponent<Image>();
		text = TransformHelper.FindChildByName(transform, "Text").GetComponent<Text>();
	}

	public void Select()
	{
		image.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.selectIconColor);
		text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.selectIconColor);
	}

	public void UnSelect()
	{
		image.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.iconColor);
		text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.iconColor);
	}
}
