/*
 * Polyline layer whose LayerType starts as Polyline instead of Image.
 */
namespace Cosmos.Files.Contracts.MapLayer
{
    public class Polyline : Layer
    {
        public override LayerType LayerType { get; set; } = LayerType.Polyline;
    }
}
