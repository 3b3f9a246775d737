/*
 * On Awake, loads Settings from the "settings" file, using new defaults when reading yields null.
 * It publishes the result to StaticConstVariable.settings and then writes it back. Write
 * serializes that static, so it must be assigned before Write runs.
 */
using LitJson;
public class SettingsManager : MonoSingleton<SettingsManager>
{
    private const string settingsFile = "settings";

    private void Awake()
    {
        Read();
    }

    public void Read()
    {
        Settings settings=ModuleManager.Instance.iOManager.ReadToObjectFromFile<Settings>(settingsFile);
        if (settings == null)
        {
            settings = new Settings();
        }
        StaticConstVariable.settings = settings;
        Write();
    }

    public void Write()
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave<Settings>(StaticConstVariable.settings, settingsFile);
    }
}
