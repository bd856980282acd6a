using System;

namespace Galmevo.EVLibrary
{
    public partial class DelTriangle
    {
        /// <summary>Looks a vertex index up in the triangulation the triangle belongs to.</summary>
        internal Func<int, Tagged3DVector> PointOf;

        /// <summary>The point at vertex i (1..3).</summary>
        public Tagged3DVector GetP(int i)
        {
            return PointOf?.Invoke(v[i]);
        }

        /// <summary>
        /// The plane of the triangle as a*x + b*y + c*z = d, with (a, b, c) its unit normal (up for a
        /// triangle anticlockwise in plan). Leaves the values as they were for a triangle with no area.
        /// </summary>
        public void GetWorldPlaneEq(ref double a, ref double b, ref double c, ref double d)
        {
            T3DVector p1 = GetP(1), p2 = GetP(2), p3 = GetP(3);
            if (p1 == null || p2 == null || p3 == null) return;
            double ux = p2.X - p1.X, uy = p2.Y - p1.Y, uz = p2.Z - p1.Z;
            double vx = p3.X - p1.X, vy = p3.Y - p1.Y, vz = p3.Z - p1.Z;
            double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
            double len = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            if (len < 1e-12) return;
            a = nx / len; b = ny / len; c = nz / len;
            d = a * p1.X + b * p1.Y + c * p1.Z;
        }

        /// <summary>
        /// The barycentric coordinates of (x, y) in plan: l1..l3 weigh vertices 1..3 and sum to 1;
        /// all are in [0, 1] inside the triangle. False for a triangle with no area.
        /// </summary>
        public bool CalcBarycentricCoords(T3DVector p, out double l1, out double l2, out double l3)
        {
            l1 = l2 = l3 = 0;
            T3DVector a = GetP(1), b = GetP(2), c = GetP(3);
            if (a == null || b == null || c == null) return false;
            double det = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
            if (Math.Abs(det) < 1e-12) return false;
            l1 = ((b.Y - c.Y) * (p.X - c.X) + (c.X - b.X) * (p.Y - c.Y)) / det;
            l2 = ((c.Y - a.Y) * (p.X - c.X) + (a.X - c.X) * (p.Y - c.Y)) / det;
            l3 = 1 - l1 - l2;
            return true;
        }
    }
}
