/// <summary>
/// Colour themes; the member values are the saved gameData.themeId.
/// </summary>
public enum ThemeType
{
    Light = 0,
    Middle = 1,
    Dark = 2,
}
