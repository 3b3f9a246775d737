using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves objects as JSON files named name.json under FilePath.textPath.
/// </summary>
public class IOManager : MonoSingleton<IOManager>
{
    public void WriteToJsonAndSave<T>(T obj, string name)
    {
        Directory.CreateDirectory(FilePath.textPath);
        File.WriteAllText(GetPath(name), ModuleManager.Instance.jsonManager.ObjectToJson(obj));
    }

    /// <summary>
    /// The saved object, or default(T) (null) when the file is missing or cannot be read or parsed.
    /// </summary>
    public T ReadToObjectFromFile<T>(string name)
    {
        string path = GetPath(name);
        if (!File.Exists(path))
            return default(T);
        try
        {
            return ModuleManager.Instance.jsonManager.JsonToObject<T>(File.ReadAllText(path));
        }
        catch (Exception e)
        {
            Debug.Log("IOManager: cannot read " + path + ": " + e.Message);
            return default(T);
        }
    }

    public void DeleteFile(string name)
    {
        string path = GetPath(name);
        if (File.Exists(path))
            File.Delete(path);
    }

    private string GetPath(string name)
    {
        return Path.Combine(FilePath.textPath, name + ".json");
    }
}
