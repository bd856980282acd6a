/*
 * Asks to upload a Helix file of a given type and size.
 */
namespace Cosmos.Files.Contracts.Post
{
    public class HelixFileUploadRequest
    {
        public HelixFileType HelixFileType { get; set; }
        public long Size { get; set; }
    }
}
