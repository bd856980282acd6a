namespace Galmevo.EVLibrary
{
    /// <summary>How a view's grid is shown: not at all, or as the simple plan grid at SimpleGridSpacing.</summary>
    public enum EVGridMode
    {
        None,
        Simple
    }
}
