using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The convex hull of points in space, made incrementally: a first tetrahedron, then each
    /// further point replaces the faces it sees by a fan from it to their horizon. Faces are
    /// triangles whose corners run anticlockwise seen from outside.
    /// </summary>
    public class EV3DConvexHull
    {
        private const double Eps = 1e-9;
        private readonly List<T3DVector> _Points;
        private readonly List<int[]> _Faces = new List<int[]>();

        public EV3DConvexHull(IEnumerable<T3DVector> points)
        {
            _Points = points.Where(p => p != null).ToList();
            Build();
        }

        /// <summary>The hull's faces; none when the points are all in one plane.</summary>
        public IEnumerable<SimpleTriangle> GetHullFaces()
        {
            return _Faces.Select(f => new SimpleTriangle(_Points[f[0]], _Points[f[1]], _Points[f[2]])).ToList();
        }

        /// <summary>The volume enclosed by the hull (sum of the tetrahedra from a point inside to each face).</summary>
        public double Volume()
        {
            if (_Faces.Count == 0) return 0;
            T3DVector c = new T3DVector(_Points.Average(p => p.X), _Points.Average(p => p.Y), _Points.Average(p => p.Z));
            double v = 0;
            foreach (int[] f in _Faces)
                v += Math.Abs(SignedVolume(c, _Points[f[0]], _Points[f[1]], _Points[f[2]])) / 6;
            return v;
        }

        /// <summary>The volume of the convex hull of the points.</summary>
        public static double Calculate3DVolumeFromHull(IEnumerable<T3DVector> points)
        {
            return new EV3DConvexHull(points).Volume();
        }

        // six times the signed volume of the tetrahedron a, b, c, d: positive when d lies on the side b-a x c-a points to
        private static double SignedVolume(T3DVector a, T3DVector b, T3DVector c, T3DVector d)
        {
            double bx = b.X - a.X, by = b.Y - a.Y, bz = b.Z - a.Z;
            double cx = c.X - a.X, cy = c.Y - a.Y, cz = c.Z - a.Z;
            double dx = d.X - a.X, dy = d.Y - a.Y, dz = d.Z - a.Z;
            return dx * (by * cz - bz * cy) - dy * (bx * cz - bz * cx) + dz * (bx * cy - by * cx);
        }

        private double Side(int[] f, int p) => SignedVolume(_Points[f[0]], _Points[f[1]], _Points[f[2]], _Points[p]);

        private void Build()
        {
            int n = _Points.Count;
            if (n < 4) return;
            // a first tetrahedron of points not in one plane
            int i0 = 0, i1 = -1, i2 = -1, i3 = -1;
            for (int i = 1; i < n && i1 < 0; i++)
                if (T3DVector.Distance3D(_Points[i0], _Points[i]) > Eps) i1 = i;
            if (i1 < 0) return;
            for (int i = 1; i < n && i2 < 0; i++)
            {
                T3DVector a = _Points[i0], b = _Points[i1], c = _Points[i];
                double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z, vx = c.X - a.X, vy = c.Y - a.Y, vz = c.Z - a.Z;
                double cx = uy * vz - uz * vy, cy = uz * vx - ux * vz, cz = ux * vy - uy * vx;
                if (Math.Sqrt(cx * cx + cy * cy + cz * cz) > Eps) i2 = i;
            }
            if (i2 < 0) return;
            for (int i = 1; i < n && i3 < 0; i++)
                if (Math.Abs(SignedVolume(_Points[i0], _Points[i1], _Points[i2], _Points[i])) > Eps) i3 = i;
            if (i3 < 0) return;

            int[][] start = { new[] { i0, i1, i2 }, new[] { i0, i3, i1 }, new[] { i1, i3, i2 }, new[] { i2, i3, i0 } };
            foreach (int[] f in start)
            {
                // the fourth corner must lie behind each face
                int other = new[] { i0, i1, i2, i3 }.First(k => !f.Contains(k));
                _Faces.Add(Side(f, other) > 0 ? new[] { f[0], f[2], f[1] } : f);
            }

            for (int p = 0; p < n; p++)
            {
                if (p == i0 || p == i1 || p == i2 || p == i3) continue;
                List<int[]> seen = _Faces.Where(f => Side(f, p) > Eps).ToList();
                if (seen.Count == 0) continue;
                // the horizon: edges of seen faces not shared with another seen face
                var horizon = new List<int[]>();
                foreach (int[] f in seen)
                    for (int k = 0; k < 3; k++)
                    {
                        int a = f[k], b = f[(k + 1) % 3];
                        bool shared = seen.Any(g => g != f && Enumerable.Range(0, 3).Any(m => g[m] == b && g[(m + 1) % 3] == a));
                        if (!shared) horizon.Add(new[] { a, b });
                    }
                foreach (int[] f in seen) _Faces.Remove(f);
                foreach (int[] e in horizon) _Faces.Add(new[] { e[0], e[1], p });
            }
        }
    }
}
