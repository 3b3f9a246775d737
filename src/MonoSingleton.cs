using UnityEngine;

/// <summary>
/// Singleton component that makes its own object on first use and keeps it across scene loads.
/// A destroyed instance compares equal to null, so the next access builds a new one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // AddComponent runs the component's Awake before it returns.
                GameObject go = new GameObject(typeof(T).Name);
                instance = go.AddComponent<T>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }
}
