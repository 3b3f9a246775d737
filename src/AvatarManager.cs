/*
 * Keeps which avatars the player owns and which one is selected. Awake calls Read, which loads the
 * avatar catalog from the "Avatar" config into StaticConstVariable.avatars. It also loads the
 * saved AvatarData from the file of the same name, and falls back to an empty one. Write saves and
 * then dispatches ChangeAvatar, so every written change also refreshes the UI that listens.
 */
using System;
using System.Collections.Generic;

public class AvatarManager : MonoSingleton<AvatarManager>
{
    private AvatarData avatarData;

    private const string file = "Avatar";

    private void Awake()
    {
        Read();
    }

    public void Read()
    {
        string jsonData = ModuleManager.Instance.resManager.LoadConfig(file);
        StaticConstVariable.avatars = ModuleManager.Instance.jsonManager.JsonToObject<List<Avatar>>(jsonData);

        avatarData = ModuleManager.Instance.iOManager.ReadToObjectFromFile<AvatarData>(file);
        if (avatarData == null)
        {
            avatarData = new AvatarData();
        }

        Write();
    }

    public void Write()
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave(avatarData, file);
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.ChangeAvatar);
    }

    /// <summary>
    /// A name that is already owned is not added or selected again, but Write still runs and fires
    /// ChangeAvatar.
    /// </summary>
    public void AddFinish(string name)
    {
        if (avatarData.hasAvatars.Contains(name) == false)
        {
            avatarData.hasAvatars.Add(name);
            AddSelect(name);
        }
        Write();
    }

    public bool IsGetFinish(string name)
    {
        return avatarData.hasAvatars.Contains(name);
    }

    /// <summary>
    /// This changes memory only; callers follow it with Write to save and notify.
    /// </summary>
    public void AddSelect(string name)
    {
        avatarData.selectAvatar = name;
    }

    public string GetSelect()
    {
        return avatarData.selectAvatar;
    }

    public int GetFinishCount()
    {
        return avatarData.hasAvatars.Count;
    }
}
