// Stand-in for netDxf's Polyline2DVertex (netDxf is not served): one vertex of a 2D polyline.
namespace netDxf.Entities
{
    public class Polyline2DVertex
    {
        public Polyline2DVertex(Vector2 position)
        {
            Position = position;
        }

        public Vector2 Position { get; set; }
    }
}
