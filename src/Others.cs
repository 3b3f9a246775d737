/// <summary>
/// Two plain records: Id with Name, and Id with Price.
/// </summary>
public class PlayerName
{
    public int Id;
    public string Name;
}
public class StoreItem
{
    public int Id;
    public int Price;
}
