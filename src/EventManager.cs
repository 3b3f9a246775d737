/*
 * Runs queued actions one at a time, spaced by a 3-second wait, from a coroutine started in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static TimeManager;

public class EventManager : MonoSingleton<EventManager>
{

    Queue<Action> awaitHandle = new Queue<Action>();
    /// <summary>
    /// A single WaitForSeconds is cached and reused on every loop iteration.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(3f);

    private void Awake()
    {
        StartCoroutine(Loop());
    }

    IEnumerator Loop() { //返回值类型必须是IEnumerator
        while (true)
        {
            yield return wait;
            // Only one action runs per tick. For example, three actions queued together run about
            // 3, 6 and 9 seconds later.
            if (awaitHandle.Count > 0)
            {
                Action action = awaitHandle.Dequeue();
                if (action != null)
                {
                    action();
                }
            }
        }
    }

    public void AddEvent(Action action)
    {
        awaitHandle.Enqueue(action);
    }

    /// <summary>
    /// Discards every pending action that has not yet run.
    /// </summary>
    public void ClearEvent()
    {
        awaitHandle.Clear();
    }

    private void Update()
    {

    }
}
