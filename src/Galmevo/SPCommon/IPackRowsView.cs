namespace Galmevo.SPCommon
{
    /// <summary>
    /// The window a pack-rows run reports to: it is redrawn after each row moves and shows status text.
    /// </summary>
    public interface IPackRowsView
    {
        void RefreshView();

        void SetStatus(string text);
    }
}
