using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>The layer group kept by BaseLayerManager.</summary>
    public class BaseLayerGroup : ILayerGroup
    {
        private readonly List<ILayer> _Layers = new List<ILayer>();

        public BaseLayerGroup(int id, string name, int sortOrder)
        {
            ID = id;
            Name = name;
            SortOrder = sortOrder;
        }

        public int ID { get; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public bool Visible { get; set; } = true;
        public IList<ILayer> Layers => _Layers;
        public ILayerManager Manager { get; set; }

        public void Add(ILayer layer)
        {
            _Layers.Add(layer);
            layer.Group = this;
        }

        /// <summary>The number of layers in the group.</summary>
        public int Count => _Layers.Count;

        /// <summary>A new empty layer in this group; id 0 takes the next id free in the manager (or the group).</summary>
        public ILayer CreateLayer(int id, string name)
        {
            if (id == 0)
            {
                IEnumerable<ILayer> all = (Manager as BaseLayerManager)?.EnumerateLayers() ?? _Layers;
                id = all.Select(l => l.ID).DefaultIfEmpty(0).Max() + 1;
            }
            var layer = new BaseLayer(id, name);
            Add(layer);
            return layer;
        }

        public ILayer LayerByID(int id)
        {
            return _Layers.FirstOrDefault(l => l.ID == id);
        }
    }
}
