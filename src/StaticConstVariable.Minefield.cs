/*
 * Static fields shared across the game for a minefield round: tile lists, counters, the
 * first-click flag and the chosen theme. Being static, they keep their values until code resets
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using static TileElement;

public partial class StaticConstVariable
{
    public static ChallengeDate challengeDay;
    public static bool lastLevel = true;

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

}
