/// <summary>
/// There are no explicit values, so members count up from 0 in order and GameWindow is 9. Inserting
/// or reordering a member shifts every later integer, so new windows go at the end.
/// </summary>
public enum WindowType
{
    SplashWindow,           // 启动窗口
    PrivacyWindow,          //  隐私政策弹窗
    HomeWindow,             // 主页面窗口
    IndexWindow,            // 首页窗口
    SelectLevelWindow,      // 选择关卡窗口
    MeWindow,               // 我的页面窗口
    ChallengeWindow,        // 挑战赛窗口
    BottomSheetWindow,      // 底部弹出窗口
    TipsWindow,             // 贴士窗口
    GameWindow,             // 游戏窗口
    ThemeWindow,            // 主题窗口
    SettingsWindow,         // 设置窗口
    GameSettingsWindow,     // 游戏设置窗口
    GameDataWindow,         // 游戏数据窗口
    VictoryWindow,          // 胜利窗口
    FailWindow,             // 失败窗口
    PauseWindow,            // 暂停窗口
    PlayerDataWindow,       // 玩家数据
    UnlockAvatarWindow,
    GameOverWindow,         // 游戏结束 
    AddErrorWindow,
    RewardCoinWindow,       // 看广告获得金币
    ChallengeHelpWindow,    // 挑战玩法窗口
    TrophyWindow,           // 奖杯窗口
    TutorialFinishWindow    // 教程完成窗口
}
