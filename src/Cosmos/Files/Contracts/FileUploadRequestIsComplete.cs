/*
 * Reports only whether a file upload request is complete.
 */
namespace Cosmos.Files.Contracts
{
    public class FileUploadRequestIsComplete
    {
        public bool IsComplete { get; set; }
    }
}
