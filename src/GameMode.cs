public enum GameMode
{
    Chanllenge = 0,//挑战赛 
    /// <summary>
    /// SelectLevel is 1 here but 2 in HomeType, so casting between them changes its meaning.
    /// </summary>
    SelectLevel = 1, //选关游戏
    Totorial = 2,//教程模式
}
