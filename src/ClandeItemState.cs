/// <summary>
/// Item states; Empty is zero, so default values read as Empty.
/// </summary>
public enum ClandeItemState
{
    Empty = 0,
    Finish = 1,
    UnlockButNotFinish = 2,
    Today = 3,
    Lock = 4,
    Select = 5,
}
