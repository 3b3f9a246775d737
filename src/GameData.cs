/*
 * Player profile with defaults: a name of 玩家# plus a random six-digit number, 100 coins, level 1
 * and three tips.
 */
using System;
using UnityEngine;

public class GameData
{
    public string name = "玩家#" + UnityEngine.Random.Range(100000, 999999);
    public int coin = 100;
    public int playerLevel = 1;
    public int avatarId = 1;
    public int currentLevelProgress = 0;
    public int textFontSize = 80;
    public int themeId = 0;
    public int diamond = 0;
    public int tipsCount = 3;
    public int noteAllCount = 3;
}
