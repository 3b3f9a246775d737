/// <summary>
/// Colour ids of config ThemeColor; each theme maps the member names to "#RRGGBB" colours.
/// </summary>
public enum ThemeColorId
{
    gridNormalBGColor,
    girdNineNormalBGColor,
    girdSelectNullBGColor,
    girdErrorBGColor,
    girdNormalTextColor,
    girdErrorTextColor,
    gridTextErrorRedColor,
    girdSelectTextColor,
    girdSelectBGColor,
    girdSelectOtherBGColor,
    gridAnimationBGColor,
    rightAnswerTextColor,
    nineNumberNoteSelectColor,
    nineNumberNormalTextColor,
    selectIconColor,
    iconColor,
    levelItemFinsihBGColor,
    levelItemUnlockTextColor,
    levelItemUnlockButNotFinishedBGColor,
    levelItemSelectTextColor,
    levelItemSelectedBGColor,
    levelItemLockBGColor,
    levelItemLockTextColor,
}
