/*
 * Drives one cell of a date grid: it stores a date string and switches the cell's look and
 * clickability by state. Awake caches the root Image and Button and the child Image "Selected" and
 * Text "Day", so SetState works only after Awake. Each state enables or hides these parts and
 * takes its colours from ThemeManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClandeItemCtrl : MonoBehaviour
{
 
    Image bg, Selected;
    Text day;
    Button button;
    [SerializeField]
    public ClandeItemState clandeItemState;

    /// <summary>
    /// Set through initDate; empty until then.
    /// </summary>
    public string date = "";

    void Awake() {
        bg = this.GetComponent<Image>();
        // Both children must exist under this transform with exactly these names.
        Selected = Helper.TransformHelper.FindChildByName(this.transform, "Selected").GetComponent<Image>();
        day = Helper.TransformHelper.FindChildByName(this.transform, "Day").GetComponent<Text>();
        button = this.GetComponent<Button>();
    }

    /// <summary>
    /// Every case sets all four enabled flags, so the outcome does not depend on the previous
    /// state; colours are set only for parts that stay visible, and Empty sets none.
    /// </summary>
    public void SetState(ClandeItemState clandeItemState) {
        this.clandeItemState = clandeItemState;
        switch (clandeItemState) {
            // Hides everything and disables the Button component, so the empty slot takes no
            // clicks.
            case ClandeItemState.Empty:
                bg.enabled = false;
                Selected.enabled = false;
                day.enabled = false;
                button.enabled = false;
                break;
            case ClandeItemState.Finish:
                bg.enabled = true;
                Selected.enabled = false;
                day.enabled = true;
                button.enabled = true;
                bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemFinsihBGColor);
                day.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockTextColor);
                break;
            case ClandeItemState.UnlockButNotFinish:
                bg.enabled = true;
                Selected.enabled = true;
                day.enabled = true;
                button.enabled = true;
                bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockButNotFinishedBGColor);
                day.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemSelectTextColor);
                Selected.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemSelectedBGColor);
                break;
            // Today gets the same look as UnlockButNotFinish; only the stored state tells them
            // apart.
            case ClandeItemState.Today:
                bg.enabled = true;
                Selected.enabled = true;
                day.enabled = true;
                button.enabled = true;
                bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockButNotFinishedBGColor);
                day.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemSelectTextColor);
                Selected.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemSelectedBGColor);
                break;
            case ClandeItemState.Lock:
                bg.enabled = true;
                Selected.enabled = false;
                day.enabled = true;
                // The day stays visible but the Button is switched off, so a locked day cannot be
                // clicked.
                button.enabled = false;
                bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemLockBGColor);
                day.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemLockTextColor);
                break;
            // Select shows the unlocked background without the Selected overlay, using the same
            // text colour as Finish.
            case ClandeItemState.Select:
                bg.enabled = true;
                Selected.enabled = false;
                day.enabled = true;
                button.enabled = true;
                bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockButNotFinishedBGColor);
                day.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockTextColor);
                break;
        }
    }

    /// <summary>
    /// Stores the date only; nothing on screen changes.
    /// </summary>
    public void initDate(string date) {
        this.date = date;
    }
}
