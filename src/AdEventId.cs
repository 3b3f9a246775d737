/// <summary>
/// Keys of the ad event bus (AdEvent). The spellings are the callers'.
/// </summary>
public enum AdEventId
{
    RewardSucccess,
    RewardFail,
    InterstialSuccess,
    InterstitalFail
}
