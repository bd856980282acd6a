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
