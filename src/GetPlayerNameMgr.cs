using System.Collections.Generic;

/// <summary>
/// Picks player names from config PlayerName.
/// </summary>
public class GetPlayerNameMgr
{
    private static List<PlayerName> playerNames;

    /// <summary>
    /// A random name from the config, loaded on first use; the current name when the list is empty.
    /// </summary>
    public static string GetPlayerName()
    {
        if (playerNames == null)
        {
            string jsonData = ModuleManager.Instance.resManager.LoadConfig("PlayerName");
            playerNames = ModuleManager.Instance.jsonManager.JsonToObject<List<PlayerName>>(jsonData);
        }
        if (playerNames == null || playerNames.Count == 0)
        {
            return StaticConstVariable.gameData.name;
        }
        return playerNames[UnityEngine.Random.Range(0, playerNames.Count)].Name;
    }
}
