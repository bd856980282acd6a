// Stand-in for netDxf's Polyline of its older versions (netDxf is not served): a 3D POLYLINE as
// DxfDocument.Polylines gives it, its vertices as PolylineVertex.
using System.Collections.Generic;
using System.Linq;

namespace netDxf.Entities
{
    public class Polyline : EntityObject
    {
        public Polyline()
        {
        }

        internal Polyline(Polyline3D source)
        {
            Layer = source.Layer;
            Color = source.Color;
            Lineweight = source.Lineweight;
            IsClosed = source.IsClosed;
            Vertexes.AddRange(source.Vertexes.Select(v => new PolylineVertex(v)));
        }

        public List<PolylineVertex> Vertexes { get; } = new List<PolylineVertex>();
        public bool IsClosed { get; set; }

        internal override void Write(DxfWriter writer)
        {
            var pl = new Polyline3D(Vertexes.Select(v => v.Position), IsClosed) { Layer = Layer, Color = Color, Lineweight = Lineweight };
            pl.Write(writer);
        }
    }
}
