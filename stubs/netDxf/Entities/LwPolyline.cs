// Stand-in for netDxf's LwPolyline of its older versions (netDxf is not served): an LWPOLYLINE as
// DxfDocument.LwPolylines gives it, its vertices in the plane at Elevation.
using System.Collections.Generic;
using System.Linq;

namespace netDxf.Entities
{
    public class LwPolyline : EntityObject
    {
        public LwPolyline()
        {
        }

        internal LwPolyline(Polyline2D source)
        {
            Layer = source.Layer;
            Color = source.Color;
            Lineweight = source.Lineweight;
            IsClosed = source.IsClosed;
            Elevation = source.Elevation;
            Vertexes.AddRange(source.Vertexes.Select(v => new LwPolylineVertex(v.Position)));
        }

        public List<LwPolylineVertex> Vertexes { get; } = new List<LwPolylineVertex>();
        public double Elevation { get; set; }
        public bool IsClosed { get; set; }

        internal override void Write(DxfWriter writer)
        {
            var pl = new Polyline2D { Layer = Layer, Color = Color, Lineweight = Lineweight, IsClosed = IsClosed, Elevation = Elevation };
            pl.Vertexes.AddRange(Vertexes.Select(v => new Polyline2DVertex(v.Position)));
            pl.Write(writer);
        }
    }
}
