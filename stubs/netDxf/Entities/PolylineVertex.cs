// Stand-in for netDxf's PolylineVertex (netDxf is not served): one VERTEX of a 3D POLYLINE.
namespace netDxf.Entities
{
    public class PolylineVertex
    {
        public PolylineVertex(Vector3 position)
        {
            Position = position;
        }

        public Vector3 Position { get; set; }
    }
}
