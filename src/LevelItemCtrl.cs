/*
 * Paints one level button according to its LevelItemState, using colors from ThemeManager. Awake
 * applies the state set in the inspector once, and each later SetState stores the new state. A
 * ChangeTheme event repaints the stored state, so the colors follow the theme.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class LevelItemCtrl : MonoBehaviour
{
	private Button button;
	private Image bg;
	private Text text;
	private GameObject front;
	private GameObject AD;
	/// <summary>
	/// Inside this class, Time refers to this text field and hides UnityEngine.Time.
	/// </summary>
	private Text Time;

	/// <summary>
	/// The first value comes from the inspector; after that, SetState keeps it current.
	/// </summary>
	public LevelItemState LevelItemState;

	private void Awake()
	{
		button = GetComponent<Button>();
		bg = GetComponent<Image>();
		text = TransformHelper.FindChildByName(transform, "Text").GetComponent<Text>();
		front = TransformHelper.FindChildByName(transform, "Front").gameObject;
		AD = TransformHelper.FindChildByName(transform, "AD").gameObject;
		Time = TransformHelper.FindChildByName(transform, "Time").GetComponent<Text>();
		// 注册主题改变事件
		ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme, ChangeTheme);
		// 默认执行一次
		SetState(LevelItemState);
	}

	void OnDestroy()
	{
		ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.ChangeTheme, ChangeTheme);
	}

	// 主题改变重新计算颜色
	private void ChangeTheme(string value)
	{
		SetState(LevelItemState);
	}

	public void SetState(LevelItemState levelItemState)
	{
		LevelItemState = levelItemState;
		// Each case sets the button, the Front, AD and Time children and the colors. A value not
		// listed is still stored above but changes nothing visible.
		switch (levelItemState)
		{
			// Finished is the only state that shows the Time text and sets its color.
			case global::LevelItemState.Finished:
				button.enabled = true;
				front.gameObject.SetActive(false);
				AD.gameObject.SetActive(false);
				Time.gameObject.SetActive(true);
				bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemFinsihBGColor);
				text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockTextColor);
				Time.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockTextColor);
				break;
			// This is the only state that shows the Front overlay and colors it.
			case global::LevelItemState.UnlockButNotFinished:
				button.enabled = true;
				front.gameObject.SetActive(true);
				AD.gameObject.SetActive(false);
				Time.gameObject.SetActive(false);
				front.GetComponent<Image>().color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemSelectedBGColor);
				bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockButNotFinishedBGColor);
				text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemSelectTextColor);
				break;
			// Lock is the only state that disables the button; LockAD keeps it clickable and shows
			// the AD marker instead.
			case global::LevelItemState.Lock:
				button.enabled = false;
				front.gameObject.SetActive(false);
				AD.gameObject.SetActive(false);
				Time.gameObject.SetActive(false);
				bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemLockBGColor);
				text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemLockTextColor);
				break;
			case global::LevelItemState.LockAD:
				button.enabled = true;
				front.gameObject.SetActive(false);
				AD.gameObject.SetActive(true);
				Time.gameObject.SetActive(false);
				bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemLockBGColor);
				text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemLockTextColor);
				break;
			case global::LevelItemState.Selected:
				button.enabled = true;
				front.gameObject.SetActive(false);
				AD.gameObject.SetActive(false);
				Time.gameObject.SetActive(false);
				bg.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockButNotFinishedBGColor);
				text.color = SingletonMono<ThemeManager>.Instance.GetColorById(ThemeColorId.levelItemUnlockTextColor);
				break;
		}
	}
}
