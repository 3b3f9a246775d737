using System.Collections.Generic;

/// <summary>
/// Picks player names from config PlayerName.
/// </summary>
public class GetPlayerNameMgr
{
    private static List<PlayerName> playerNames;

    /// <summary>
    /// A random name from the config, loaded on first use.
    /// </summary>
    public static string GetPlayerName()
    {
        if (playerNames == null)
        {
            string jsonData = ModuleManager.Instance.resManager.LoadConfig("PlayerName");
            playerNames = ModuleManager.Instance.jsonManager.JsonToObject<List<PlayerName>>(jsonData);
        }
        return playerNames[UnityEngine.Random.Range(0, playerNames.Count)].Name;
    }
}
