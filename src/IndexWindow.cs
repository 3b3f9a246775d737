/*
 * Home tab. When enabled, it moves under HomeWindow.Body and opens GameDataWindow, and when
 * disabled it closes that window again. The new-game button opens a bottom sheet, and the continue
 * button starts the game at continueLevel in level-select mode. The ContinueGame event refreshes
 * continueLevel and its label, and the ChangeTheme event swaps the grid image.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class IndexWindow : BaseWindow
{
	/// <summary>
	/// Level the continue button starts; it stays 0 until ContinueBtnActive runs.
	/// </summary>
	private int continueLevel;
	public IndexWindow()
	{
		selfType = WindowType.IndexWindow;
		scenesType = ScenesType.None;
		resident = true;
		resName = "HomeWindow/IndexWindow";
	}
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
	}
	protected override void Awake()
	{
		base.Awake();
	}
	protected override void OnAddListener()
	{
		base.OnAddListener();
	}
	protected override void OnDisable()
	{
		base.OnDisable();
		ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
	}
	protected override void OnEnable()
	{
		base.OnEnable();
		HomeWindow homeWindow = (HomeWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.HomeWindow);

		// worldPositionStays false keeps the window's local layout inside Body.
		transform.SetParent(homeWindow.Body, false);
		ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
	}

	protected override void OnRemoveListener()
	{
		base.OnRemoveListener();
	}

	protected override void RegisterUIEvent()
	{
		base.RegisterUIEvent();
		for (int i = 0; i < buttonList.Length; i++)
		{
			switch (buttonList[i].name)
			{
				// 新游戏
				case "NewGameBtn":
					buttonList[i].onClick.AddListener(delegate
					{
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.BottomSheetWindow);
					});
				break;
				// 继续游戏
				case "ContinueBtn":
					buttonList[i].onClick.AddListener(delegate
					{
						// 如果点击了继续继项目则选关就很合理
						StaticConstVariable.gameMode = GameMode.SelectLevel;
						// 传入数据，那一关，打开窗口
						StaticConstVariable.selectLevel = continueLevel;
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
					});
				break;
				default:
					break;
			}
		}

		// Listeners are added together with the button wiring, and ChangeTheme is also called
		// directly so the grid matches the current theme from the start.
		ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme, ChangeTheme);
		ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.ContinueGame, ContinueBtnActive);
		ChangeTheme("");
	}

	/// <summary>
	/// Keeps the saved level for the current difficulty for ContinueBtn and the label, without touching
	/// selectLevel, which the open game and its result windows still read.
	/// An unhandled difficulty keeps the previous level.
	/// </summary>
	private void ContinueBtnActive(string value)
	{
		switch (StaticConstVariable.difficulty)
		{
			case Difficulty.Simple:
				continueLevel = StaticConstVariable.selectLevelData.simpleSelect;
				break;
			case Difficulty.Middle:
				continueLevel = StaticConstVariable.selectLevelData.middleSelect;
				break;
			case Difficulty.Difficult:
				continueLevel = StaticConstVariable.selectLevelData.difficultSelect;
				break;
			case Difficulty.Master:
				continueLevel = StaticConstVariable.selectLevelData.masterSelect;
				break;
			default:
				break;
		}
		// For level 5, the label reads the difficulty text, a dash, then 5.
		TransformHelper.FindChildByName(transform, "ContinueInfo").GetComponent<Text>().text =
		ParseDifficult.ParseDifficulty() + "-" + continueLevel;
		// The button is shown here, once a ContinueGame event has supplied a level.
		TransformHelper.FindChildByName(transform, "ContinueBtn").gameObject.SetActive(true);
	}

	private void ChangeTheme(string value)
	{
		// The sprite name is grid_ plus the theme type's name, loaded from the HomeWindow group.
		TransformHelper.FindChildByName(transform, "GridImage").GetComponent<Image>().sprite =
		ModuleManager.Instance.resManager.LoadSprite("HomeWindow", "grid_" + SingletonMono<ThemeManager>.Instance.themeType.ToString());
	}
}
