// Stand-in for netDxf's Polyline3D (netDxf is not served): a DXF POLYLINE with the 3D flag (70 = 8),
// its VERTEX records and SEQEND.
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class Polyline3D : EntityObject
    {
        public Polyline3D()
        {
        }

        public Polyline3D(IEnumerable<Vector3> vertexes, bool isClosed)
        {
            Vertexes.AddRange(vertexes);
            IsClosed = isClosed;
        }

        public List<Vector3> Vertexes { get; } = new List<Vector3>();
        public bool IsClosed { get; set; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "POLYLINE");
            writer.Write(66, (short)1);
            writer.Write(10, new Vector3());
            writer.Write(70, (short)(8 | (IsClosed ? 1 : 0)));
            foreach (var v in Vertexes)
            {
                writer.Write(0, "VERTEX");
                writer.Write(8, Layer.Name);
                writer.Write(10, v);
                writer.Write(70, (short)32);
            }
            writer.Write(0, "SEQEND");
            writer.Write(8, Layer.Name);
        }
    }
}
