/*
 * Holds a flag that the ad code clears while a full-screen ad is up; SetisTimeToShowSplashTrue
 * keeps it false and uses Invoke to set it back to true two seconds later.
 */
using System;
using UnityEngine;

public class SplashTimerMgr : MonoSingleton<SplashTimerMgr>
{
    bool isTimeToShowSplash = true;
    //获取系统时间
    private DateTime shiTime = System.DateTime.Now;

    public void SetisTimeToShowSplash(bool isTimeToShowSplash)
    {
        this.isTimeToShowSplash = isTimeToShowSplash;

    }


    public void SetisTimeToShowSplashTrue() {
        isTimeToShowSplash = false;
        Invoke("SetisTimeToShowSplashTrue1", 2);
    }

    void SetisTimeToShowSplashTrue1() {
        isTimeToShowSplash = true;
    }

    void OnApplicationFocus(bool focus)
    {

    }
}
