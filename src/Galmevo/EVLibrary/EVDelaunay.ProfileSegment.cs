using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    public partial class EVDelaunay
    {
        /// <summary>
        /// The section of the surface under the plan line p1-p2: the points where the line crosses
        /// triangle edges, and its ends where they lie on the surface, in order from p1, each at the
        /// surface's Z. Returns 0 when the line meets the surface, 1 when it does not (points empty).
        /// </summary>
        public virtual int CreateProfileSegmentNew(T3DVector p1, T3DVector p2, out List<T3DVector> points)
        {
            List<KeyValuePair<double, T3DVector>> found = new List<KeyValuePair<double, T3DVector>>();
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            double z;
            if (CalcElevation(p1.X, p1.Y, out z))
                found.Add(new KeyValuePair<double, T3DVector>(0, new T3DVector(p1.X, p1.Y, z)));
            if (CalcElevation(p2.X, p2.Y, out z))
                found.Add(new KeyValuePair<double, T3DVector>(1, new T3DVector(p2.X, p2.Y, z)));
            foreach (DelTriangle t in _Triangles)
            {
                if (!t.IsValid()) continue;
                for (int i = 1; i <= 3; i++)
                {
                    T3DVector a = _Points[t.GetV(i)], b = _Points[t.GetV(i % 3 + 1)];
                    double ex = b.X - a.X, ey = b.Y - a.Y;
                    double denom = dx * ey - dy * ex;
                    if (Math.Abs(denom) < 1e-12) continue;
                    double wx = a.X - p1.X, wy = a.Y - p1.Y;
                    double s = (wx * ey - wy * ex) / denom;   // along p1-p2
                    double u = (wx * dy - wy * dx) / denom;   // along a-b
                    if (s < 0 || s > 1 || u < 0 || u > 1) continue;
                    found.Add(new KeyValuePair<double, T3DVector>(s, new T3DVector(p1.X + s * dx, p1.Y + s * dy, a.Z + u * (b.Z - a.Z))));
                }
            }
            points = new List<T3DVector>();
            double last = double.MinValue;
            // An edge shared by two triangles is crossed once but found twice.
            foreach (KeyValuePair<double, T3DVector> f in found.OrderBy(f => f.Key))
            {
                if (f.Key - last < 1e-9) continue;
                points.Add(f.Value);
                last = f.Key;
            }
            return points.Count > 0 ? 0 : 1;
        }
    }
}
