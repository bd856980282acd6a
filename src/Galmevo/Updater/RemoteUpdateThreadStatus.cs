namespace Galmevo.Updater
{
    /// <summary>
    /// State of the update worker thread.
    /// </summary>
    public enum RemoteUpdateThreadStatus
    {
        rutCreated,
        rutStarted,
        rutFinished
    }
}
