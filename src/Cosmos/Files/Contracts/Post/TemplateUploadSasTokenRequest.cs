/*
 * Names the template file that an upload token is requested for.
 */
namespace Cosmos.Files.Contracts.Post
{
    public class TemplateUploadSasTokenRequest
    {
        public string FileName { get; set; }
    }
}
