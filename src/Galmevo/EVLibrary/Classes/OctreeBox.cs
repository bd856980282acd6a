namespace Galmevo.EVLibrary.Classes
{
    /// <summary>An axis-aligned box of an octree: Left/Right on X, Back/Front on Y, Bottom/Top on Z.</summary>
    public class OctreeBox
    {
        public double Left { get; }
        public double Right { get; }
        public double Back { get; }
        public double Front { get; }
        public double Bottom { get; }
        public double Top { get; }

        public OctreeBox(double maxX, double minX, double maxY, double minY, double maxZ, double minZ)
        {
            Right = maxX;
            Left = minX;
            Front = maxY;
            Back = minY;
            Top = maxZ;
            Bottom = minZ;
        }

        /// <summary>True when the point lies inside the box or on its faces.</summary>
        public bool pointWithinBounds(double x, double y, double z)
        {
            return x >= Left && x <= Right && y >= Back && y <= Front && z >= Bottom && z <= Top;
        }
    }
}
