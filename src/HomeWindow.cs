/*
 * Root window of the home screen; its Body child hosts the tab windows, which move themselves into
 * it when enabled. Each named navigation button highlights its slot in NavigationBar, opens one
 * tab window, closes the others and records the tab in StaticConstVariable.homeType. Once the
 * buttons are wired, Init schedules a first pass that opens each tab window once, closes all but
 * the index tab, and opens GameDataWindow.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HomeWindow : BaseWindow
{

	/// <summary>
	/// Looked up by name on every access; the result is not cached.
	/// </summary>
	public Transform Body
	{
		get { return TransformHelper.FindChildByName(transform, "Body"); }
	}
	public HomeWindow()
	{
		selfType = WindowType.HomeWindow;
		scenesType = ScenesType.None;
		resident = true;
		resName = "HomeWindow/HomeWindow";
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
	}
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnRemoveListener()
	{
		base.OnRemoveListener();
	}

	protected override void RegisterUIEvent()
	{
		base.RegisterUIEvent();
		// Buttons are matched by GameObject name, and any name not listed gets no handler.
		for (int i = 0; i < buttonList.Length; i++)
		{
			switch (buttonList[i].name)
			{
				// 首页
				case "Index":
					buttonList[i].onClick.AddListener(delegate
					{
						// Select takes the slot position: 0 for index, 1 for challenge, 2 for
						// select level and 3 for me.
						SingletonMono<NavigationBar>.Instance.Select(0);
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.IndexWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.SelectLevelWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.MeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.ChallengeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
						StaticConstVariable.homeType = HomeType.Index;
					});
					break;
				// 挑战
				case "Challenge":
					buttonList[i].onClick.AddListener(delegate
					{
						SingletonMono<NavigationBar>.Instance.Select(1);
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.ChallengeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.IndexWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.SelectLevelWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.MeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
						StaticConstVariable.homeType = HomeType.Challenge;
					});
					break;
				// 选关
				case "SelectLevel":
					buttonList[i].onClick.AddListener(delegate
					{
						SingletonMono<NavigationBar>.Instance.Select(2);
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.SelectLevelWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.MeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.IndexWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.ChallengeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
						StaticConstVariable.homeType = HomeType.SelectLevel;
					});
					break;
				// 我的
				case "Me":
					buttonList[i].onClick.AddListener(delegate
					{
						SingletonMono<NavigationBar>.Instance.Select(3);
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.MeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.SelectLevelWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.IndexWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.ChallengeWindow);
						ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeWindow);
						ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
						StaticConstVariable.homeType = HomeType.Me;
					});
					break;
				default:
					break;
			}
		}
		// Runs only after every button has been wired.
		Init();
	}

	private void Init()
	{
		// Opens each tab window once and then closes them, leaving IndexWindow, which was opened
		// first, open. ThemeWindow is not part of this pass.
		ModuleManager.Instance.timeManager.AddSchedule(delegate
		{
			// 跳转到主页
			SingletonMono<NavigationBar>.Instance.Select(0);
			ModuleManager.Instance.windowManager.OpenWindow(WindowType.IndexWindow);
			// 打开其他的页面
			ModuleManager.Instance.windowManager.OpenWindow(WindowType.SelectLevelWindow);
			ModuleManager.Instance.windowManager.OpenWindow(WindowType.MeWindow);
			ModuleManager.Instance.windowManager.OpenWindow(WindowType.ChallengeWindow);
			// 关闭其他的页面
			ModuleManager.Instance.windowManager.CloseWindow(WindowType.MeWindow);
			ModuleManager.Instance.windowManager.CloseWindow(WindowType.SelectLevelWindow);
			ModuleManager.Instance.windowManager.CloseWindow(WindowType.ChallengeWindow);
			// MeWindow's OnDisable closes GameDataWindow, so it is opened here after the closes.
			ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
			StaticConstVariable.homeType = HomeType.Index;
		}, 10);
	}
}
