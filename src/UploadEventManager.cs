/*
 * Sends analytics events through the Umeng Analytics API. Init starts it with the key and
 * Unity2AndroidManager.ChannelId and ties its logging to Print.isDebug. Callers pass the ct_
 * constants as event ids to UploadEvent.
 */
using System.Collections.Generic;
using Umeng;
using UnityEngine;

public class UploadEventManager : MonoSingleton<UploadEventManager>
{
    public const string ct_used_tips_times = "ct_used_tips_times";
    public const string ct_used_noteAll_times = "ct_used_noteAll_times";
    public const string ct_won_mistakes_times = "ct_won_mistakes_times";
    public const string ct_play_easy_times = "ct_play_easy_times";
    public const string ct_play_normal_times = "ct_play_normal_times";
    public const string ct_play_hard_times = "ct_play_hard_times";
    public const string ct_play_expert_times = "ct_play_expert_times";
    public const string ct_won_easy_times = "ct_won_easy_times";
    public const string ct_won_normal_times = "ct_won_normal_times";
    public const string ct_won_hard_times = "ct_won_hard_times";
    public const string ct_won_expert_times = "ct_won_expert_times";
    public const string ct_play_daily_times = "ct_play_daily_times";
    public const string ct_won_daily_times = "ct_won_daily_times";
    public const string ct_rewarded_video_scenes = "ct_rewarded_video_scenes";

    const string umengKey = "YOUR_UMENG_APP_KEY";
    private bool isInit;

    public void Init()
    {
        Analytics.StartWithAppKeyAndChannelId(umengKey, Unity2AndroidManager.ChannelId);
        Analytics.SetLogEnabled(Print.isDebug);

        isInit = true;

        Print.Log("Unity2AndroidManager.ChannelId---  " + Unity2AndroidManager.ChannelId);
    }   

    public void UploadEvent(string eventId, Dictionary<string, string> attributes = null)
    {
        // Events sent before Init are dropped, not buffered.
        if (isInit == false)
        {
            return;
        }
        // A null map selects the overload that takes only the id; an empty dictionary still goes
        // to the overload with attributes.
        if (attributes == null)
        {
            Analytics.Event(eventId);
            return;
        }
            
        Analytics.Event(eventId, attributes);
    }
    
}
