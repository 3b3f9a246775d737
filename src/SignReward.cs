/// <summary>
/// One sign-in day's reward: Coin, Daimond, Skin, SkinId and SkinType.
/// </summary>
public class SignReward
{
    public int Day;
    public int Coin;
    public int Daimond;
    public int Skin;
    public int SkinId;
    public string SkinType;
}
