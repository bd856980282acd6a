using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>A numbered group of layers, shown in its sort order.</summary>
    public interface ILayerGroup
    {
        int ID { get; }
        string Name { get; set; }
        int SortOrder { get; set; }
        bool Visible { get; set; }
        IList<ILayer> Layers { get; }
        ILayerManager Manager { get; set; }

        void Add(ILayer layer);
        ILayer LayerByID(int id);
        ILayer CreateLayer(int id, string name);
        int Count { get; }
    }
}
