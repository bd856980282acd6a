/*
 * Names the file for a map layers upload.
 */
namespace Cosmos.Files.Contracts.Post
{
    public class MapLayersUploadRequest
    {
        public string FileName { get; set; }
    }
}
