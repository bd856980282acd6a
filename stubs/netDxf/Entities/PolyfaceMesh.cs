// Stand-in for netDxf's PolyfaceMesh (netDxf is not served): a DXF POLYLINE with the polyface flag
// (70 = 64): vertex records (70 = 192) then face records (70 = 128) and SEQEND.
using System.Collections.Generic;
using System.Linq;

namespace netDxf.Entities
{
    public class PolyfaceMesh : EntityObject
    {
        public PolyfaceMesh(IEnumerable<Vector3> vertexes, IEnumerable<PolyfaceMeshFace> faces)
        {
            Vertexes = vertexes.ToArray();
            Faces = faces.ToList();
        }

        public Vector3[] Vertexes { get; }
        public List<PolyfaceMeshFace> Faces { get; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "POLYLINE");
            writer.Write(66, (short)1);
            writer.Write(10, new Vector3());
            writer.Write(70, (short)64);
            writer.Write(71, (short)Vertexes.Length);
            writer.Write(72, (short)Faces.Count);
            foreach (var v in Vertexes)
            {
                writer.Write(0, "VERTEX");
                writer.Write(8, Layer.Name);
                writer.Write(10, v);
                writer.Write(70, (short)192);
            }
            foreach (var f in Faces)
            {
                writer.Write(0, "VERTEX");
                writer.Write(8, Layer.Name);
                writer.Write(10, new Vector3());
                writer.Write(70, (short)128);
                for (int i = 0; i < f.VertexIndexes.Length && i < 4; i++)
                    writer.Write((short)(71 + i), f.VertexIndexes[i]);
            }
            writer.Write(0, "SEQEND");
            writer.Write(8, Layer.Name);
        }
    }
}
