using UnityEngine;

/// <summary>
/// Loads the game's resources by kind, each kind from its own folder under Resources.
/// </summary>
public class ResManager : MonoSingleton<ResManager>
{
    /// <summary>
    /// A prefab from Prefab/, for example "AudioEffect".
    /// </summary>
    public GameObject Load3DGameObject(string name)
    {
        return Resources.Load<GameObject>("Prefab/" + name);
    }

    /// <summary>
    /// The text of Config/name.json, or null when it is missing.
    /// </summary>
    public string LoadConfig(string name)
    {
        return LoadText("Config/" + name);
    }

    /// <summary>
    /// The text of Level/name.json (name is Difficulty_level, for example "Simple_1"), or null when
    /// it is missing.
    /// </summary>
    public string LoadLevel(string name)
    {
        return LoadText("Level/" + name);
    }

    public GameObject LoadEffect(string name)
    {
        return Resources.Load<GameObject>("Effect/" + name);
    }

    public Sprite LoadSprite(string folder, string name)
    {
        return Resources.Load<Sprite>(folder + "/" + name);
    }

    public AudioClip LoadMusic(string name)
    {
        return Resources.Load<AudioClip>("Audio/" + name);
    }

    private string LoadText(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        return asset == null ? null : asset.text;
    }
}
