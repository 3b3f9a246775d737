using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flies pooled coin objects from one point to another, e.g. from a reward button to the coin
/// icon.
/// </summary>
public class CoinCollectMgr : MonoSingleton<CoinCollectMgr>
{
    /// <summary>
    /// Flight time of the first coin; each later one takes stagger seconds longer.
    /// </summary>
    private const float duration = 0.5f;
    private const float stagger = 0.02f;

    /// <summary>
    /// Creates count objects of the type's prefab at from, moves each to to, collects it on
    /// arrival and calls onComplete once, after the last one.
    /// </summary>
    public void PlayAnimation(Vector3 from, Vector3 to, Action onComplete, int count, CoinOrDiamond type)
    {
        string key = type.ToString();
        GameObject prefab = ModuleManager.Instance.resManager.Load3DGameObject(key);
        int left = count;
        for (int i = 0; i < count; i++)
        {
            GameObject go = ModuleManager.Instance.poolManager.CreateObject(key, prefab, transform);
            go.transform.position = from;
            go.transform.DOMove(to, duration + i * stagger).onComplete = () =>
            {
                ModuleManager.Instance.poolManager.CollectObject(go, transform);
                left--;
                if (left == 0)
                {
                    onComplete?.Invoke();
                }
            };
        }
    }
}
