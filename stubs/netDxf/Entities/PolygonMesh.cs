// Stand-in for netDxf's PolygonMesh (netDxf is not served): a DXF POLYLINE with the polygon mesh
// flag (70 = 16), its M x N vertices in file order.
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class PolygonMesh : EntityObject
    {
        public PolygonMesh(short m, short n, IEnumerable<Vector3> vertexes)
        {
            M = m;
            N = n;
            Vertexes = new List<Vector3>(vertexes).ToArray();
        }

        public short M { get; }
        public short N { get; }
        public Vector3[] Vertexes { get; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "POLYLINE");
            writer.Write(66, (short)1);
            writer.Write(10, new Vector3());
            writer.Write(70, (short)16);
            writer.Write(71, M);
            writer.Write(72, N);
            foreach (var v in Vertexes)
            {
                writer.Write(0, "VERTEX");
                writer.Write(8, Layer.Name);
                writer.Write(10, v);
                writer.Write(70, (short)64);
            }
            writer.Write(0, "SEQEND");
            writer.Write(8, Layer.Name);
        }
    }
}
