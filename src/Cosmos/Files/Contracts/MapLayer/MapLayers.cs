/*
 * Holds sources and layers in get-only lists that start empty and can be filled but not replaced.
 */
using System.Collections.Generic;

namespace Cosmos.Files.Contracts.MapLayer
{
    public class MapLayers
    {
        public List<Source> Sources { get; } = new List<Source>();
        public List<Layer> Layers { get; } = new List<Layer>();
    }
}
