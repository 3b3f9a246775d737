using LitJson;
using UnityEngine;

/// <summary>
/// JSON conversion with LitJson: public fields and properties by name.
/// </summary>
public class JsonManager : MonoSingleton<JsonManager>
{
    /// <summary>
    /// Parses json into a T; null or empty text gives default(T).
    /// </summary>
    public T JsonToObject<T>(string json)
    {
        if (string.IsNullOrEmpty(json))
            return default(T);
        return JsonMapper.ToObject<T>(json);
    }

    public string ObjectToJson(object obj)
    {
        return JsonMapper.ToJson(obj);
    }
}
