/*
 * Download URL for a Shotplus backup file, with its file name.
 */
namespace Cosmos.Files.Contracts
{
    public class ShotplusBackupFileDownloadToken
    {
        public string Url { get; set; }
        public string FileName { get; set; }
    }
}
