/// <summary>
/// Tile type named by StaticConstVariable.2.cs; only its Theme enum is used.
/// </summary>
public class TileElement
{
    public enum Theme { Black }
}
