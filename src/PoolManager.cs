using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools clones per key: CreateObject reuses a collected clone of the key or makes a new one, and
/// the Collect methods deactivate clones and keep them for reuse.
/// </summary>
public class PoolManager : MonoSingleton<PoolManager>
{
    // Every live clone made under each key, and the collected ones waiting for reuse.
    private readonly Dictionary<string, List<GameObject>> created = new Dictionary<string, List<GameObject>>();
    private readonly Dictionary<string, List<GameObject>> pooled = new Dictionary<string, List<GameObject>>();
    private readonly Dictionary<GameObject, string> keys = new Dictionary<GameObject, string>();

    /// <summary>
    /// An active clone of prefab under parent, placed last among its siblings. A collected clone of
    /// the key is reused when there is one.
    /// </summary>
    public GameObject CreateObject(string key, GameObject prefab, Transform parent)
    {
        List<GameObject> free = GetList(pooled, key);
        GameObject obj;
        if (free.Count > 0)
        {
            obj = free[0];
            free.RemoveAt(0);
            obj.transform.SetParent(parent, false);
        }
        else
        {
            obj = Object.Instantiate(prefab, parent);
            GetList(created, key).Add(obj);
            keys[obj] = key;
        }
        obj.transform.SetAsLastSibling();
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Deactivates go under parent and keeps it for its key.
    /// </summary>
    public void CollectObject(GameObject go, Transform parent)
    {
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        string key;
        if (keys.TryGetValue(go, out key))
        {
            GetList(pooled, key).Add(go);
        }
    }

    /// <summary>
    /// Collects every active clone made under key.
    /// </summary>
    public void CollectObjectByKey(string key, Transform parent)
    {
        List<GameObject> all = GetList(created, key);
        foreach (GameObject go in all.ToArray())
        {
            if (go.activeSelf)
                CollectObject(go, parent);
        }
    }

    private static List<GameObject> GetList(Dictionary<string, List<GameObject>> lists, string key)
    {
        List<GameObject> list;
        if (!lists.TryGetValue(key, out list))
        {
            list = new List<GameObject>();
            lists[key] = list;
        }
        return list;
    }
}
