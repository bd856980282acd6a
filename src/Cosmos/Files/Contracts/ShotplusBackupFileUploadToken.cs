/*
 * Carries only the upload URL for a Shotplus backup file.
 */
namespace Cosmos.Files.Contracts
{
    public class ShotplusBackupFileUploadToken
    {
        public string Url { get; set; }
    }
}
