/*
 * Supplies the channel id used when the ad and analytics SDKs start: ChannelId returns the value
 * given to its setter, or BuildConfig.GetChannelId() while that value is null or empty.
 */
using UnityEngine;

public class Unity2AndroidManager : MonoSingleton<Unity2AndroidManager>
{
    private static string channelId;
    public static string ChannelId
    {
        get { if (string.IsNullOrEmpty(channelId)) { 
                return BuildConfig.GetChannelId();
            }
                return channelId;}

        set { channelId=value; }
    }
    private AndroidJavaObject _ajc;

    public void Shake()
    {
       
    }

    private void Awake()
    {
        
    }

    public void GetChannelId(string channelId)
    {
        
    }

    // Start is called before the first frame update
    void Start()

    {
       
    }
}
