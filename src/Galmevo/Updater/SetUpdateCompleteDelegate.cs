namespace Galmevo.Updater
{
    /// <summary>
    /// Called when a patch has been downloaded into updateFolder.
    /// </summary>
    public delegate void SetUpdateCompleteDelegate(string patchDescription, string updateFolder, int patchNumber);
}
