/*
 * Generic event hub. T supplies a lazily created shared instance, X is the event key and P is the
 * payload. Listeners are stored per key in a list, and Dispatch calls them in the order they were
 * added. A key is removed once its list becomes empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

public class EventBase<T, P, X> where T: new() where P: class
{
    private static T instance;
    /// <summary>
    /// Created on first access with no locking. Every subclass gets its own instance.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
    //仅参数
    public ConcurrentDictionary<X, List<Action<P>>> dic = new ConcurrentDictionary<X, List<Action<P>>>();

    /// <summary>
    /// Duplicates are not checked, so a handler added twice runs twice per dispatch.
    /// </summary>
    public void AddEventListener(X key, Action<P> handle)
    {
        if (dic.ContainsKey(key)) {
            dic[key].Add(handle);
        }
        else
        {
            List<Action<P>> listActions = new List<Action<P>>();
            listActions.Add(handle);
            dic[key] = listActions;
        }
    }


    /// <summary>
    /// List.Remove drops only the first matching handler, so a handler added twice must be removed
    /// twice.
    /// </summary>
    public void RemoveEventListener(X key, Action<P> handle) {
        if (dic.ContainsKey(key)) {
            List<Action<P>> listActions = dic[key];
            listActions.Remove(handle);
            if (listActions.Count == 0) {
                dic.TryRemove(key, out _);
            }
        }
    }

    /// <summary>
    /// Drops every handler for the key and then removes the key.
    /// </summary>
    public void RemoveEventListener(X key) {
        if (dic.ContainsKey(key)) {
            List<Action<P>> listActions = dic[key];
            listActions.Clear();
            if (listActions.Count == 0) {
                dic.TryRemove(key, out _);
            }
        }
    }


    /// <summary>
    /// Handlers run in insertion order and null entries are skipped. Dispatching a key that has no
    /// listeners does nothing.
    /// </summary>
    public void Dispatch(X key, P p) {
        if (dic.ContainsKey(key)) {
            List<Action<P>> listActions = dic[key];
            if (listActions != null && listActions.Count > 0) {
                for (int i = 0; i < listActions.Count; i++) {
                    if (listActions[i] != null) {
                        listActions[i](p);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Because P is a reference type, handlers receive null.
    /// </summary>
    public void Dispatch(X key) {
        Dispatch(key, default(P));
    }

}
