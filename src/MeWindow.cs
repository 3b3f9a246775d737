/*
 * Me tab. When enabled, it moves under HomeWindow.Body, opens GameDataWindow, returns its old rows
 * to the pool and schedules Init. Init builds one statistics row per SelectLevelScrollView of
 * SelectLevelWindow, showing difficulty, plays, finishes, win rate and average time.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class MeWindow : BaseWindow
{
	/// <summary>
	/// Pool key for the statistics rows; OnEnable uses the same key to empty them.
	/// </summary>
	private const string MeItem = "MeItem";
	/// <summary>
	/// Set by Init; OnEnable collects rows from it before the scheduled Init fills it again.
	/// </summary>
	private Transform parent;
	public MeWindow()
	{
		selfType = WindowType.MeWindow;
		scenesType = ScenesType.None;
		resident = true;
		resName = "HomeWindow/MeWindow";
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
		transform.SetParent(homeWindow.Body, false);
		ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameDataWindow);
		ModuleManager.Instance.poolManager.CollectObjectByKey(MeItem, parent);
		ModuleManager.Instance.timeManager.AddSchedule(delegate
		{
			Init();
		}, 100);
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
				default:
					break;
			}
		}
	}

	private void Init()
	{

		parent = TransformHelper.FindChildByName(transform, "Content");
		GameObject prefab = TransformHelper.FindChildByName(transform, "Item").gameObject;
		SelectLevelWindow selectLevelWindow = (SelectLevelWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SelectLevelWindow);
		// 提取信息
		for (int i = 0; i < selectLevelWindow.SelectLevelScrollViews.Count; i++)
		{
			SelectLevelScrollView selectLevelScrollView = selectLevelWindow.SelectLevelScrollViews[i];
			GameObject go = ModuleManager.Instance.poolManager.CreateObject(MeItem, prefab, parent);
			// worldPositionStays false lets the row keep its local layout.
			go.transform.SetParent(parent, false);
			TransformHelper.FindChildByName(go.transform, "Difficult").GetComponent<Text>().text = selectLevelScrollView.difficult + "模式";
			TransformHelper.FindChildByName(go.transform, "PlayCount").GetComponent<Text>().text = selectLevelScrollView.GetPlayCount().ToString();
			TransformHelper.FindChildByName(go.transform, "FinishCount").GetComponent<Text>().text = selectLevelScrollView.GetFinishCount().ToString();
			// Win rate is finishes divided by plays, left at 0 when nothing was played so there is
			// no division by zero.
			float shengLv = 0;
			if (selectLevelScrollView.GetPlayCount() != 0)
			{
				shengLv = (float)selectLevelScrollView.GetFinishCount() / selectLevelScrollView.GetPlayCount();
			}
			// The cast truncates, so 2 finishes in 3 plays gives 0.666 and shows 66%.
			TransformHelper.FindChildByName(go.transform, "ShengLv").GetComponent<Text>().text = (int)(shengLv * 100) + "%";
			TransformHelper.FindChildByName(go.transform, "AverageTime").GetComponent<Text>().text = ParseDifficult.GetTime(selectLevelScrollView.GetAveragePlayTime());
		}
	}
}
