/// <summary>
/// Level item states; Finished is zero, so defaults read as Finished.
/// </summary>
public enum LevelItemState
{
    Finished = 0,
    UnlockButNotFinished = 1,
    Lock = 2,
    LockAD = 3,
    Selected = 4,
}
