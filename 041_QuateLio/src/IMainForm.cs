/*
 * Gives other code write-only status text and read-only access to the downloader.
 */
namespace QuateLio
{
    public interface IMainForm
    {
        string Status { set; }

        MDLComm Downloader { get; }
    }
}
