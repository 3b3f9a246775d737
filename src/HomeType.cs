/// <summary>
/// Challenge is 1 here, while Chanllenge is 0 in GameMode.
/// </summary>
public enum HomeType
{
    Index = 0,//首页
    Challenge = 1,//挑战
    SelectLevel = 2,//选关
    Me = 3,//我的
}
