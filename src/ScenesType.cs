namespace Game.View
{
    /// <summary>
    /// Kind of scene a window belongs to: a full page (None) or a popup drawn over pages (Tips).
    /// </summary>
    public enum ScenesType
    {
        None,
        Tips
    }
}
