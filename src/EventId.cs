/// <summary>
/// Explicit integers identify events; ContinueGame, at 9, is the highest in use.
/// </summary>
public enum EventId
{
    gameData = 0,//玩家数据
    purchase = 1,//购买
    playerLevelUp = 2,// 玩家等级升级
    todaySign = 3,
    Language = 4,//语言切换
    ChangeTheme = 5,//主题切换
    ChangeFontSize = 6,//字体大小变化
    ChangeAvatar = 7,//玩家头像切换
    RewardCoin = 8,//看广告获得金币
    ContinueGame = 9,//继续游戏
}
