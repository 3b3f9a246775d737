/*
 * Serializable board state: GridItem holds x, y, a value defaulting to 1, a fill flag and notes.
 * GameWindowData adds time, errors and an allowed error count of 3.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class GridItem
{
    public int x;
    public int y;

    /// <summary>
    /// 这个块上面的值
    /// </summary>
    public int value = 1;

    /// <summary>
    /// 是否填写了
    /// </summary>
    public bool isFill;

    /// <summary>
    /// 这个格子块下的所有笔记
    /// </summary>
    public List<int> notes;
}
public class NoteBody
{
    public List<Note> notes = new List<Note>();
}
[Serializable]
public class GameWindowData
{
    public int time;
    public int errorCount;
    public List<GridItem> gridItems = new List<GridItem>();
    public string difficulty = Difficulty.Simple.ToString();
    public int canErrorCount = 3;
}
