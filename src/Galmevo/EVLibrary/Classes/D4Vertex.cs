namespace Galmevo.EVLibrary.Classes
{
    /// <summary>A vertex in homogeneous coordinates (X, Y, Z, W).</summary>
    public class D4Vertex
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; } = 1;

        /// <summary>The vertex as a 3D point: X, Y, Z divided by W (unchanged when W is 0).</summary>
        public static T3DVector ToT3DVector(D4Vertex v)
        {
            double w = v.W == 0 ? 1 : v.W;
            return new T3DVector(v.X / w, v.Y / w, v.Z / w);
        }
    }
}
