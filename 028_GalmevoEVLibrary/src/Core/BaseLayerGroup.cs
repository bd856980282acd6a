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

        public ILayer LayerByID(int id)
        {
            return _Layers.FirstOrDefault(l => l.ID == id);
        }
    }
}
