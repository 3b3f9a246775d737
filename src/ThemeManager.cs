using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Current colour theme and its colours from config ThemeColor; SetTheme tells the views through
/// EventId.ChangeTheme.
/// </summary>
public class ThemeManager : SingletonMono<ThemeManager>
{
    private const string file = "ThemeColor";

    public ThemeType themeType = ThemeType.Light;

    /// <summary>
    /// Theme name to (ThemeColorId name to "#RRGGBB").
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> themeColors;

    public override void Awake()
    {
        base.Awake();
        string jsonData = ModuleManager.Instance.resManager.LoadConfig(file);
        themeColors = ModuleManager.Instance.jsonManager.JsonToObject<Dictionary<string, Dictionary<string, string>>>(jsonData);
        if (StaticConstVariable.gameData != null)
        {
            themeType = (ThemeType)StaticConstVariable.gameData.themeId;
        }
    }

    /// <summary>
    /// Switches the theme and dispatches EventId.ChangeTheme with the theme name; does not save.
    /// </summary>
    public void SetTheme(int themeId)
    {
        themeType = (ThemeType)themeId;
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.ChangeTheme, themeType.ToString());
    }

    /// <summary>
    /// The colour of the id in the current theme.
    /// </summary>
    public Color GetColorById(ThemeColorId id)
    {
        Color color;
        ColorUtility.TryParseHtmlString(themeColors[themeType.ToString()][id.ToString()], out color);
        return color;
    }
}
