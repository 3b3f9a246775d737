/*
 * Player preferences with defaults: background off, sound and shake on, all seven board-hint
 * toggles on, plus strings for feedback and policy pages.
 */
using UnityEngine;
public class Settings
{
    public bool isBG = false;
    public bool isSound = true;
    public bool isShake = true;

    public string suggestions = "feedback@mail.example";
    public string privacy = "http://app.puzzle.example/privacy.html";
    public string user = "http://app.puzzle.example/user.html ";

    public bool isHideUseNumber = true;
    public bool isHighLightOnlyNumber = true;
    public bool isSameNote = true;
    public bool isSameNumber = true;
    public bool isRowClumnArea = true;
    public bool isReomveNote = true;
    public bool isErrorTips = true;
}
