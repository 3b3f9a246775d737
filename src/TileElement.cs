/// <summary>
/// Tile type named by StaticConstVariable.Minefield.cs; only its Theme enum is used.
/// </summary>
public class TileElement
{
    public enum Theme { Black }
}
