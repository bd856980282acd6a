namespace Galmevo.Updater
{
    /// <summary>
    /// Where a RemoteUpdate run has got to; RemoteUpdateThread polls it.
    /// </summary>
    public enum UpdateStatus
    {
        usIdle,
        usCantConnect,
        usException,
        usFilesUpToDate,
        usTerminated,
        usCopyingFiles,
        usAllFilesCopied
    }
}
