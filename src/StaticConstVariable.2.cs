using System.Collections.Generic;
using UnityEngine;
using static TileElement;

/// <summary>
/// Shared mutable state for the home screens and the game window; every field is static, so values
/// persist across window opens until something overwrites them.
/// </summary>
public class StaticConstVariable
{
    public static Difficulty difficulty = Difficulty.Simple;

    public static SelectLevelData selectLevelData;

    public static ChallengeDate challengeDay;
    public static int selectLevel = 1;
    public static bool lastLevel = true;

    public static GameMode gameMode = GameMode.SelectLevel;

    public static HomeType homeType = HomeType.Index;

    // 扫雷数组
    public static int[][] minefieldArray;

    // 投掷物
    public static Transform throwing;

    public static List<TileElement> throwingProjectile = new List<TileElement> { };

    // 用来记录已经挖出来的
    public static List<TileElement> clearList = new List<TileElement> { };

    // 用来记录旗子的数量
    public static int flagNum = 0;

    // 识别地雷数量
    public static int bunNum = 0;

    // 是否是第一个方块
    public static bool firstClick = true;

    // 主界面选择的主题
    public static Theme theme = Theme.Black;

    /// <summary>
    /// Set by StartGame as "yyyy-MM-dd" and read by AddFinishDate, so both must keep the same
    /// format for a finished day to match its calendar cell.
    /// </summary>
    public static string challangeDateTime;
}
