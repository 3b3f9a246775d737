using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs callbacks once after a delay in milliseconds of scaled time, so a time scale of 0 holds
/// them. A callback never runs in the frame it was added; callbacks due in the same frame run in
/// the order they fall due.
/// </summary>
public class TimeManager : MonoSingleton<TimeManager>
{
    /// <summary>
    /// A scheduled callback.
    /// </summary>
    public class TaskEvent
    {
        public Action action;

        public TaskEvent(Action action)
        {
            this.action = action;
        }
    }

    private class Schedule
    {
        public TaskEvent task;
        public float remaining;
        public int frame;
    }

    private List<Schedule> schedules = new List<Schedule>();

    /// <summary>
    /// Runs callback once after milliseconds of scaled time.
    /// </summary>
    public void AddSchedule(Action callback, long milliseconds)
    {
        AddSchedule(new TaskEvent(callback), milliseconds);
    }

    public void AddSchedule(TaskEvent task, long milliseconds)
    {
        schedules.Add(new Schedule { task = task, remaining = milliseconds, frame = Time.frameCount });
    }

    private void Update()
    {
        float elapsed = Time.deltaTime * 1000f;
        List<Schedule> due = new List<Schedule>();
        for (int i = 0; i < schedules.Count; i++)
        {
            Schedule schedule = schedules[i];
            if (schedule.frame == Time.frameCount)
                continue;
            schedule.remaining -= elapsed;
            if (schedule.remaining <= 0)
                due.Add(schedule);
        }
        if (due.Count == 0)
            return;
        schedules.RemoveAll(due.Contains);
        // OrderBy is stable: the earliest due first, ties in the order they were added.
        foreach (Schedule schedule in due.OrderBy(s => s.remaining))
        {
            try
            {
                schedule.task.action?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
