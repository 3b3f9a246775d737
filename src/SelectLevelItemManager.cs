/*
 * Keeps one SelectLevelItem among its children highlighted and remembers which, so the highlight
 * can be redrawn when the theme changes.
 */
using Helper;
using UnityEngine;

public class SelectLevelItemManager : SingletonMono<SelectLevelItemManager>
{

    private SelectLevelItem[] selectLevelItems;

    int index;

    private void Start()
    {
        selectLevelItems = GetComponentsInChildren<SelectLevelItem>();
        Select(index);
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme, delegate (string value)
        {
            Select(index);
        });
    }

    /// <summary>
    /// Start must have filled the array first. An index outside it throws after every item has
    /// already been unselected.
    /// </summary>
    public void Select(int index)
    {
        this.index = index;
        for (int i = 0; i < selectLevelItems.Length; i++)
        {
            selectLevelItems[i].UnSelect();
        }
        selectLevelItems[index].Select();
    }
}
