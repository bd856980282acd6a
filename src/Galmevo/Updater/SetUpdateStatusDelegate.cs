namespace Galmevo.Updater
{
    /// <summary>
    /// Receives a status line from the update thread.
    /// </summary>
    public delegate void SetUpdateStatusDelegate(string status);
}
