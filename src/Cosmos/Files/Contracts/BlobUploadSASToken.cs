/*
 * Holds an upload URL and whether the target already exists.
 */
namespace Cosmos.Files.Contracts
{
    public class BlobUploadSASToken
    {
        public string Url { get; set; }
        public bool AlreadyExists { get; set; }
    }
}
