/*
 * Static state shared across windows and managers: the current level, difficulty and game mode,
 * loaded data objects (game data, settings, level and sign tables, avatars, reward coin) and UI
 * flags. Most references start null and are assigned later; for example, settings is assigned by
 * SettingsManager.Read. challengeDateTime is captured once, in yyyy-MM-dd format, when the class
 * is first initialized.
 */
using System;
using System.Collections.Generic;

public partial class StaticConstVariable
{
    /// <summary>
    /// 当前在做哪一关
    /// </summary>
    public static int selectLevel = 1;
    /// <summary>
    /// 游戏难度
    /// </summary>
    public static Difficulty difficulty = Difficulty.Simple;
    public static GameData gameData = null;
    public static GameInit gameInit = null;
    public static string gameConfig = null;
    public static Settings settings = null;

    public static List<PlayerLevel> playerLevelList = null;

    public static List<SignReward> signRewardList = null;
    /// <summary>
    /// 今日签到数据
    /// </summary>
    public static TodaySign todaySign = null;
    /// <summary>
    /// 是否是主题界面打开的
    /// </summary>
    public static bool isOpenTheme = false;
    /// <summary>
    /// 主页面还是其他页面打开的
    /// </summary>
    public static HomeType homeType = HomeType.Index;
    public static SelectLevelData selectLevelData = null;

    /// <summary>
    /// 头像
    /// </summary>
    public static List<Avatar> avatars = null;


    /// <summary>
    /// 获取激励金币的类
    /// </summary>
    public static RewardCoin rewardCoin = null;

    public static string challengeDateTime= DateTime.Now.ToString("yyyy-MM-dd");
    public static GameMode gameMode = GameMode.SelectLevel;
}
