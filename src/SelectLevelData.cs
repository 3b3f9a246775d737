/// <summary>
/// The chosen level for each of four difficulties, each starting at 1.
/// </summary>
public class SelectLevelData
{
    public int simpleSelect = 1;
    public int middleSelect = 1;
    public int difficultSelect = 1;
    public int masterSelect = 1;
}
