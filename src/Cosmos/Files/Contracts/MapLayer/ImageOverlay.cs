/*
 * Image layer whose LayerType starts as Image and which adds global coordinates as nested decimal
 * lists.
 */
using System.Collections.Generic;

namespace Cosmos.Files.Contracts.MapLayer
{
    public class ImageOverlay : Layer
    {
        public override LayerType LayerType { get; set; } = LayerType.Image;
        public List<List<decimal>> GlobalCoordinates { get; set; }
    }
}
