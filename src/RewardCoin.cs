using System;
/// <summary>
/// 激励金币数据
/// </summary>
public class RewardCoin
{
    /// <summary>
    /// 免费金币是否领取
    /// </summary>
    public bool freeIsReward=false;

    /// <summary>
    /// 免费金币领取时间
    /// </summary>
    public string today = DateTime.Now.ToString("yyyy-MM-dd");

    /// <summary>
    /// 插屏广告是否领取
    /// </summary>
    public bool interstitialIsReward = false;

    /// <summary>
    /// 激励视频是否领取
    /// </summary>
    public bool rewardIsReward = false;

    /// <summary>
    /// 插屏广告已看次数
    /// </summary>
    public int interstitialCount = 0;

    /// <summary>
    /// 激励视频已看次数
    /// </summary>
    public int rewardCount = 0;

    /// <summary>
    /// 上传用的激励视频已看次数
    /// </summary>
    public int uploadRewardCount = 0;

    /// <summary>
    /// 上传用的插屏广告已看次数
    /// </summary>
    public int uploadInterstitialCount = 0;
}
