/*
 * Posts a batch of map images; the array starts out null.
 */
namespace Cosmos.Files.Contracts.Post
{
    public class MapLayersImagesRequest
    {
        public MapLayersImage[] Images { get; set; }
    }
}
