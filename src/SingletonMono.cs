using UnityEngine;

/// <summary>
/// Singleton component that lives on a view or scene object: Awake registers it. Before any has
/// woken (or after it was destroyed) Instance finds one in the scene or makes a new object.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Subclasses that need their own Awake override this and call base.Awake() first.
    /// </summary>
    public virtual void Awake()
    {
        instance = this as T;
    }
}
