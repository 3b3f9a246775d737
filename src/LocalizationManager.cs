/// <summary>
/// Holds the interface language: 0 is Chinese (the default), anything else English.
/// </summary>
public class LocalizationManager : MonoSingleton<LocalizationManager>
{
    public int language = 0;
}
