/*
 * Base map layer with an id, display name and source id. LayerType is virtual, so each subclass
 * sets its own default.
 */
using System;

namespace Cosmos.Files.Contracts.MapLayer
{
    public class Layer
    {
        public Guid Id { get; set; }
        public virtual LayerType LayerType { get; set; }
        public string DisplayName { get; set; }
        public Guid SourceId { get; set; }
    }
}
