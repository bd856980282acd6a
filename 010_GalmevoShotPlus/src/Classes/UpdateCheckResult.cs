// Stand-in for the maker's update library (Fis.Updater, not served by any registry): the answers an
// update check can give.
namespace Fis.Updater
{
    /// <summary>What a check for a newer version of the program or its launcher found.</summary>
    public enum UpdateCheckResult
    {
        NoUpdatesAvailable,
        UpdatesAvailable,
        CheckFailed,
        Cancelled
    }
}
