// Stand-in for netDxf's Polyline2D (netDxf is not served): a DXF LWPOLYLINE (or a plain 2D
// POLYLINE), its vertices in the plane at Elevation.
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class Polyline2D : EntityObject
    {
        public List<Polyline2DVertex> Vertexes { get; } = new List<Polyline2DVertex>();
        public double Elevation { get; set; }
        public bool IsClosed { get; set; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "LWPOLYLINE");
            writer.Write(90, Vertexes.Count);
            writer.Write(70, (short)(IsClosed ? 1 : 0));
            writer.Write(38, Elevation);
            foreach (var v in Vertexes)
            {
                writer.Write(10, v.Position.X);
                writer.Write(20, v.Position.Y);
            }
        }
    }
}
