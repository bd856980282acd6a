/*
 * Gives other code a write-only status text and a downloader from the main form.
 */
namespace QuateLio;

public interface IMainForm
{
	string Status { set; }
	MDLComm Downloader { get; }
}
