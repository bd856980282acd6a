/*
 * Gives only the size of a Shotplus backup file to upload.
 */
namespace Cosmos.Files.Contracts.Post
{
    public class ShotplusBackupFileUploadRequest
    {
        public long FileSize { get; set; }
    }
}
