/// <summary>
/// Loads the player's save into StaticConstVariable.gameData when the managers are created and
/// saves it again on Write.
/// </summary>
public class GameDataMgr : MonoSingleton<GameDataMgr>
{
    private const string gameDataFile = "gameData";

    private void Awake()
    {
        Read();
    }

    /// <summary>
    /// A missing save yields a new GameData (100 coins and a random 玩家# name), written at once so
    /// the name persists.
    /// </summary>
    public void Read()
    {
        GameData gameData = ModuleManager.Instance.iOManager.ReadToObjectFromFile<GameData>(gameDataFile);
        if (gameData == null)
        {
            gameData = new GameData();
        }
        StaticConstVariable.gameData = gameData;
        Write();
    }

    /// <summary>
    /// Saves the game data; with dispatch it also sends EventId.gameData so the views redraw.
    /// </summary>
    public void Write(bool dispatch = false)
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave<GameData>(StaticConstVariable.gameData, gameDataFile);
        if (dispatch)
        {
            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
        }
    }
}
