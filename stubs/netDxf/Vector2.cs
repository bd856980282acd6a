// Stand-in for netDxf's Vector2 (netDxf is not served): a 2D point in an entity's plane.
namespace netDxf
{
    public struct Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}
