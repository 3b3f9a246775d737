using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Holds the level table from config PlayerLevel and adds experience to the player's save.
/// </summary>
public class PlayerLevelManager : MonoSingleton<PlayerLevelManager>
{
    private const string file = "PlayerLevel";

    private void Awake()
    {
        Read();
    }

    public void Read()
    {
        string jsonData = ModuleManager.Instance.resManager.LoadConfig(file);
        StaticConstVariable.playerLevelList = ModuleManager.Instance.jsonManager.JsonToObject<List<PlayerLevel>>(jsonData);
    }

    /// <summary>
    /// The entry whose Level equals gameData.playerLevel.
    /// </summary>
    public PlayerLevel GetCurrentPlayerLevel()
    {
        return StaticConstVariable.playerLevelList.Find(item => item.Level == StaticConstVariable.gameData.playerLevel);
    }

    /// <summary>
    /// Adds experience; each time the progress reaches the level's NeedExperience it is taken off
    /// and the level goes up, never past the last level. Does not save; callers Write afterwards.
    /// </summary>
    public void AddLevel(int experience)
    {
        GameData gameData = StaticConstVariable.gameData;
        List<PlayerLevel> list = StaticConstVariable.playerLevelList;
        int maxLevel = list[list.Count - 1].Level;
        gameData.currentLevelProgress += experience;
        while (gameData.playerLevel < maxLevel)
        {
            int need = (int)float.Parse(GetCurrentPlayerLevel().NeedExperience, CultureInfo.InvariantCulture);
            if (gameData.currentLevelProgress < need)
            {
                break;
            }
            gameData.currentLevelProgress -= need;
            gameData.playerLevel++;
        }
    }
}
