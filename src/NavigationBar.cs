/*
 * Highlights one navigation slot at a time and repeats the last choice when the theme changes, so
 * the colors refresh.
 */
using UnityEngine;

public class NavigationBar : SingletonMono<NavigationBar>
{
	NavigationItem[] navigationItems;
	int index;// 设置一个默认是第一个
	private void Start()
	{
		navigationItems = GetComponentsInChildren<NavigationItem>();

		ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme, delegate (string value)
		{
			Select(index);
		});
	}

	public void Select(int index)
	{
		this.index = index;
		for (int i = 0; i < navigationItems.Length; i++)
		{
			navigationItems[i].UnSelect();
		}
		// index is a position in the child order found in Start.
		navigationItems[index].Select();
	}
}
