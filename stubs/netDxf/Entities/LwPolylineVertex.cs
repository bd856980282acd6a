// Stand-in for netDxf's LwPolylineVertex (netDxf is not served): one vertex of an LWPOLYLINE.
namespace netDxf.Entities
{
    public class LwPolylineVertex
    {
        public LwPolylineVertex(Vector2 position)
        {
            Position = position;
        }

        public Vector2 Position { get; set; }
    }
}
