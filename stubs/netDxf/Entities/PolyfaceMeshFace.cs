// Stand-in for netDxf's PolyfaceMeshFace (netDxf is not served): one face record of a polyface
// mesh, its one-based vertex indexes (group codes 71-74; negative marks an invisible edge).
namespace netDxf.Entities
{
    public class PolyfaceMeshFace
    {
        public PolyfaceMeshFace(short[] vertexIndexes)
        {
            VertexIndexes = vertexIndexes;
        }

        public short[] VertexIndexes { get; }
    }
}
