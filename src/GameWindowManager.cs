/*
 * Sets up one board session according to the game mode. Awake shows the banner and uploads a
 * play-count event for challenge and level play. Start obtains gameWindowData (from
 * ChallengeDataManager, a saved file, a level resource or the tutorial config), adds
 * GridItemManager and NumberItemManager to their containers and, outside the tutorial, saves the
 * data and starts a one-second timer. gameWindowData is the shared board state that GameWindow
 * reads and that Write saves under fileName. ParseDifficult turns the current difficulty into a
 * label and seconds into mm:ss text.
 */
using Helper;
using UnityEngine;

public class ParseDifficult
{
    /// <summary>
    /// Maps each listed Difficulty to its display label and returns an empty string for any other
    /// value.
    /// </summary>
    public static string ParseDifficulty()
    {
        switch (StaticConstVariable.difficulty)
        {
            case Difficulty.Simple:
                return "简单";
            case Difficulty.Middle:
                return "中等";
            case Difficulty.Difficult:
                return "困难";
            case Difficulty.Master:
                return "专家";
            default:
                return "";
        }
    }

    public static string GetTime(int time)
    {
        // This is the same split as GameWindow.GetTime but without fields: 59 gives "00:59" and 61
        // gives "01:01".
        int minute = time / 60;
        int second = time % 60;
        return string.Format("{0:D2}:{1:D2}", minute, second);
    }
}

public class GameWindowManager : SingletonMono<GameWindowManager>
{
    private GameWindow gameWindow;
    //当前棋盘数据
    public GameWindowData gameWindowData;
    //主Grid
    private Transform Body;
    //Number
    private Transform NumberContainer;
    //存储文件名
    private string fileName = string.Concat(StaticConstVariable.difficulty, "_", StaticConstVariable.selectLevel);

    public override void Awake()
    {
        base.Awake();
        // ChallengeDataManager is added here in Awake so that it exists by the time Start's
        // deferred action reads its gameWindowData.
        if (StaticConstVariable.gameMode == GameMode.Chanllenge)
        {
            gameObject.AddComponent<ChallengeDataManager>();
            MonoSingleton<ModuleManager>.Instance.advManager.ShowBanner();
            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_play_daily_times", null);
        }
        else if (StaticConstVariable.gameMode == GameMode.SelectLevel)
        {
            MonoSingleton<ModuleManager>.Instance.advManager.ShowBanner();
            switch (StaticConstVariable.difficulty)
            {
                case Difficulty.Simple:
                    MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_play_easy_times", null);
                    break;
                case Difficulty.Middle:
                    MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_play_normal_times", null);
                    break;
                case Difficulty.Difficult:
                    MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_play_hard_times", null);
                    break;
                case Difficulty.Master:
                    MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("ct_play_expert_times", null);
                    break;
                default:
                    break;
            }
        }
        // Both containers are cached now because Start adds the grid and number managers to them.
        Body = TransformHelper.FindChildByName(transform, "Body");
        NumberContainer = TransformHelper.FindChildByName(transform, "NumberContainer");
    }

    private void Start()
    {
        // The cast assumes the window manager returns the GameWindow instance for this type;
        // AddTime forwards to it.
        gameWindow = (GameWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.GameWindow);
        switch (StaticConstVariable.gameMode)
        {
            case GameMode.Chanllenge:
                fileName = StaticConstVariable.challengeDateTime;
                // Challenge setup is deferred through the time manager. Until it runs,
                // gameWindowData stays unset and no grid manager or timer exists.
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
                {
                    gameWindowData = SingletonMono<ChallengeDataManager>.Instance.gameWindowData;
                    Write();
                    Body.gameObject.AddComponent<GridItemManager>();
                    NumberContainer.gameObject.AddComponent<NumberItemManager>();
                    InvokeRepeating("AddTime", 0.2f, 1f);
                }, 10);
                break;
            case GameMode.SelectLevel:
                MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.ContinueGame);
                fileName = string.Concat(StaticConstVariable.difficulty, "_", StaticConstVariable.selectLevel);
                //先读取存档
                gameWindowData = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<GameWindowData>(fileName);
                if (gameWindowData == null)
                {
                    //没有存档则加载关卡资源
                    string levelJson = MonoSingleton<ModuleManager>.Instance.resManager.LoadLevel(fileName);
                    gameWindowData = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<GameWindowData>(levelJson);
                }
                // Saving immediately gives a freshly loaded level its own save file under
                // fileName.
                Write();
                Body.gameObject.AddComponent<GridItemManager>();
                NumberContainer.gameObject.AddComponent<NumberItemManager>();
                // The timer is started by method name, so renaming AddTime would stop the clock
                // without a compile error.
                InvokeRepeating("AddTime", 0.2f, 1f);
                break;
            case GameMode.Totorial:
                // The tutorial neither saves nor starts the timer; TutorialManager receives the
                // board data directly.
                fileName = "Tutorial";
                string configJson = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(fileName);
                gameWindowData = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<GameWindowData>(configJson);
                Body.gameObject.AddComponent<GridItemManager>();
                NumberContainer.gameObject.AddComponent<NumberItemManager>();
                gameObject.AddComponent<TutorialManager>().Init(gameWindowData);
                break;
            default:
                break;
        }
    }

    public void Write()
    {
        // Overwrites the save for the current fileName with the whole board state each time,
        // including once per second from AddTime.
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave<GameWindowData>(gameWindowData, fileName);
    }

    public void AddTime()
    {
        gameWindow.AddTime();
    }

    public void Cancel()
    {
        // Stops every InvokeRepeating on this component, which includes the one-second AddTime
        // timer.
        CancelInvoke();
    }
}
