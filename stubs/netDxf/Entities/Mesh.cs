// Stand-in for netDxf's Mesh (netDxf is not served): the DXF MESH entity, its vertices (group 92
// then 10/20/30) and faces (group 93 then 90 lists: count, indexes).
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class Mesh : EntityObject
    {
        public Mesh(IEnumerable<Vector3> vertexes, IEnumerable<int[]> faces)
        {
            Vertexes = new List<Vector3>(vertexes);
            Faces = new List<int[]>(faces);
        }

        public List<Vector3> Vertexes { get; }
        public List<int[]> Faces { get; }

        internal override void Write(DxfWriter writer)
        {
            WriteCommon(writer, "MESH");
            writer.Write(100, "AcDbSubDMesh");
            writer.Write(71, (short)2);
            writer.Write(72, (short)0);
            // The subdivision level is always written as 0 here; netDxf's Mesh has a
            // SubdivisionLevel property that sets this value.
            writer.Write(91, 0);
            writer.Write(92, Vertexes.Count);
            foreach (var v in Vertexes)
                writer.Write(10, v);
            int size = 0;
            foreach (var f in Faces)
                size += f.Length + 1;
            writer.Write(93, size);
            foreach (var f in Faces)
            {
                writer.Write(90, f.Length);
                foreach (var i in f)
                    writer.Write(90, i);
            }
        }
    }
}
