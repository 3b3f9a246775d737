/// <summary>
/// One level row; experience and play counts are stored as strings.
/// </summary>
public class PlayerLevel
{
    public int Level;
    public string LevelCN;
    public string LevelEn;
    public string NeedExperience;
    public string TotalExeprience;
    public string PlayCount;
}
