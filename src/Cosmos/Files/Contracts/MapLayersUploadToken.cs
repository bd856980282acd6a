/*
 * Carries only the URL for uploading map layers.
 */
namespace Cosmos.Files.Contracts
{
    public class MapLayersUploadToken
    {
        public string Url { get; set; }
    }
}
