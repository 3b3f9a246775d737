/*
 * Plays one clip on a pooled object's AudioSource, then schedules that object back into the audio
 * pool after a delay. Awake caches the AudioSource, so the prefab must carry one. Each overload
 * sets clip and volume, starts playback and registers a TimeManager task whose delay is given in
 * milliseconds.
 */
using UnityEngine;
using static TimeManager;

public class AudioEffect : MonoBehaviour
{
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Volume is reset to 1 because a reused pooled object may still hold a lower volume from the
    /// other overload. The object is recycled after a fixed 3000 ms.
    /// </summary>
    public void PlayAudio(AudioClip audioClip)
    {
        audioSource.volume = 1.0f;
        audioSource.clip = audioClip;
        audioSource.Play();

        ModuleManager.Instance.timeManager.AddSchedule(new TaskEvent(() =>
        {
            ModuleManager.Instance.poolManager.CollectObject(gameObject, SingletonMono<AudioManger>.Instance.audioContainer);
        }), 1000 * 3);
    }


    /// <summary>
    /// time is in seconds. For example, time 1 gives a 1000 ms delay before the object returns to
    /// the pool.
    /// </summary>
    public void PlayAudio(AudioClip audioClip, int time, float volume = 0.1f)
    {
        audioSource.clip = audioClip;
        audioSource.volume = volume;
        audioSource.Play();

        ModuleManager.Instance.timeManager.AddSchedule(new TaskEvent(() =>
        {
            ModuleManager.Instance.poolManager.CollectObject(gameObject, SingletonMono<AudioManger>.Instance.audioContainer);
        }), 1000 * time);
    }
}
