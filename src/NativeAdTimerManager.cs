using UnityEngine;

/// <summary>
/// The flag turns true 60 s after Awake or after the latest ResetTimer.
/// </summary>
public class NativeAdTimerManager : MonoSingleton<NativeAdTimerManager>
{

    public bool timeToShowNative { get; private set; }

    //timer length in seconds
    private float adtime;

    void Awake()
    {
        this.timeToShowNative = false;
        this.adtime = 60f;
        ResetTimer();
    }

    public void ResetTimer()
    {
        this.timeToShowNative = false;
        // An earlier reset's pending StartTimer is dropped, so only the latest one counts.
        CancelInvoke();
        // Invoke looks up StartTimer by name, so renaming that method stops the flag from ever
        // being set.
        Invoke("StartTimer", adtime);
    }

    public void StartTimer()
    {
        this.timeToShowNative = true;
    }
}
