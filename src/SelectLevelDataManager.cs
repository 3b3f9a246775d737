/*
 * Loads the level-select progress file into StaticConstVariable.selectLevelData when the object
 * wakes, and saves it back through Write.
 */
using UnityEngine;

public class SelectLevelDataManager : MonoSingleton<SelectLevelDataManager>
{
	/// <summary>
	/// 扫雷数据文件
	/// </summary>
	private const string SelectLevelData = "SelectLevelData";

	private void Awake()
	{
		Read();
	}

	// 将文件内容读入内存
	public void Read()
	{
		// 从文件将数据读入内存
		SelectLevelData selectLevelData = ModuleManager.Instance.iOManager.ReadToObjectFromFile<SelectLevelData>(SelectLevelDataManager.SelectLevelData);
		// 若为空内容则初始化
		if (selectLevelData == null)
		{
			selectLevelData = new SelectLevelData();
		}
		//  将数据赋值静态变量
		StaticConstVariable.selectLevelData = selectLevelData;
		// 存储数据
		Write();
	}

	// 从游戏数据静态类将数据写入文件中
	public void Write()
	{
		// Saves whatever the static currently holds, so callers update
		// StaticConstVariable.selectLevelData first and then call Write.
		ModuleManager.Instance.iOManager.WriteToJsonAndSave<SelectLevelData>(StaticConstVariable.selectLevelData, SelectLevelDataManager.SelectLevelData);
	}
}
