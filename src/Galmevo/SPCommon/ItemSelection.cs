namespace Galmevo.SPCommon
{
    /// <summary>
    /// Which items of a blast a command works on: all of them, the selected ones or the visible ones.
    /// </summary>
    public enum ItemSelection
    {
        All,
        Selected,
        Visible
    }
}
