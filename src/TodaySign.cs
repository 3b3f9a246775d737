/*
 * Serializable daily sign-in state: a yyyy-MM-dd date captured at creation, signDays starting at
 * 1, today's flags and ad-watch counts.
 */
using System;
using UnityEngine;
[Serializable]
public class TodaySign
{
    public string today = DateTime.Now.ToString("yyyy-MM-dd");
    public int signDays = 1;
    public bool isNewUser = true;
    public bool todayIsSign = false;
    public bool todayTwice = false;
    public bool isGuide = false;
    public bool isTodayLucky = false;
    //当天看了几次激励视频
    public int wathchRewardVideo=0;
    //当天看了几次插屏广告
    public int wathcInterstitial=0;
}
