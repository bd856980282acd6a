using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>A triangle of a Delaunay surface: vertices 1..3 anticlockwise in plan.</summary>
    public partial class DelTriangle : BaseTriangle
    {
        public DelTriangle()
        {
        }

        public DelTriangle(int v1, int v2, int v3)
            : base(v1, v2, v3, -1, -1, -1, STATE_DEFAULT)
        {
        }
    }

    /// <summary>
    /// A surface made by Delaunay triangulation of points in plan (X, Y); Z is carried on the
    /// points. The triangles cover the points' convex hull; no point lies inside the circle
    /// through any triangle's corners.
    /// </summary>
    public partial class EVDelaunay
    {
        /// <summary>Index meaning "no point / no triangle".</summary>
        public const int UNSETINDEX = -1;

        // Points closer than this in plan count as one when duplicates are dropped.
        private const double DuplicateTolerance = 0.001;

        private readonly List<Tagged3DVector> _Points = new List<Tagged3DVector>();
        private readonly List<DelTriangle> _Triangles = new List<DelTriangle>();

        public EVDelaunay(IEnumerable<T3DVector> points)
            : this(points, false)
        {
        }

        /// <summary>Triangulates the points; with dropDuplicates, a point within 1 mm in plan of one kept before is left out.</summary>
        public EVDelaunay(IEnumerable<T3DVector> points, bool dropDuplicates)
        {
            foreach (T3DVector p in points)
            {
                if (p == null) continue;
                if (dropDuplicates && _Points.Any(q => Math.Abs(q.X - p.X) < DuplicateTolerance && Math.Abs(q.Y - p.Y) < DuplicateTolerance))
                    continue;
                // A tagged point is kept as given, so its payload can be found from the surface.
                _Points.Add(p as Tagged3DVector ?? new Tagged3DVector(p, DelPointID.Original));
            }
            Triangulate();
        }

        public int NumPoints => _Points.Count;

        public List<DelTriangle> Triangles => _Triangles;

        public int NumValidTri => _Triangles.Count(t => t.IsValid());

        public Tagged3DVector GetPt(int index) => _Points[index];

        public virtual T3DVector GetWorldPoint(int index) => new T3DVector(_Points[index]);

        /// <summary>Copies of the points in world coordinates, each with its tag.</summary>
        public virtual IEnumerable<Tagged3DVector> WorldPoints() => _Points.Select(p => (Tagged3DVector)p.Clone());

        public virtual void GetExtents(T3DRectPrism rect)
        {
            foreach (Tagged3DVector p in _Points) rect.Include(p);
        }

        /// <summary>The surface's Z above (x, y) by the plane of the triangle there; false outside the surface.</summary>
        public bool CalcElevation(double x, double y, out double z)
        {
            z = 0;
            foreach (DelTriangle t in _Triangles)
            {
                T3DVector a = _Points[t.GetV(1)], b = _Points[t.GetV(2)], c = _Points[t.GetV(3)];
                double det = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
                if (Math.Abs(det) < 1e-12) continue;
                double l1 = ((b.Y - c.Y) * (x - c.X) + (c.X - b.X) * (y - c.Y)) / det;
                double l2 = ((c.Y - a.Y) * (x - c.X) + (a.X - c.X) * (y - c.Y)) / det;
                double l3 = 1 - l1 - l2;
                const double eps = -1e-9;
                if (l1 >= eps && l2 >= eps && l3 >= eps)
                {
                    z = l1 * a.Z + l2 * b.Z + l3 * c.Z;
                    return true;
                }
            }
            return false;
        }

        // Bowyer-Watson: points are added one by one into a large enclosing triangle; the
        // triangles whose circumcircle holds the new point are replaced by a fan from it.
        private void Triangulate()
        {
            _Triangles.Clear();
            int n = _Points.Count;
            if (n < 3) return;

            double minX = _Points.Min(p => p.X), maxX = _Points.Max(p => p.X);
            double minY = _Points.Min(p => p.Y), maxY = _Points.Max(p => p.Y);
            double size = Math.Max(maxX - minX, maxY - minY);
            if (size <= 0) return;
            double midX = (minX + maxX) / 2, midY = (minY + maxY) / 2;

            // Working coordinates: the data points, then three super points at n, n+1, n+2.
            var xs = new List<double>(_Points.Select(p => p.X));
            var ys = new List<double>(_Points.Select(p => p.Y));
            xs.Add(midX - 20 * size); ys.Add(midY - 10 * size);
            xs.Add(midX + 20 * size); ys.Add(midY - 10 * size);
            xs.Add(midX); ys.Add(midY + 20 * size);

            var tris = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int i = 0; i < n; i++)
            {
                var bad = tris.Where(t => InCircumcircle(xs, ys, t, xs[i], ys[i])).ToList();
                if (bad.Count == 0) continue;
                // The hole's boundary: edges of bad triangles not shared by two of them.
                var edges = new List<int[]>();
                foreach (int[] t in bad)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        int a = t[k], b = t[(k + 1) % 3];
                        int idx = edges.FindIndex(e => (e[0] == b && e[1] == a) || (e[0] == a && e[1] == b));
                        if (idx >= 0) edges.RemoveAt(idx);
                        else edges.Add(new[] { a, b });
                    }
                }
                foreach (int[] t in bad) tris.Remove(t);
                foreach (int[] e in edges) tris.Add(Anticlockwise(xs, ys, new[] { e[0], e[1], i }));
            }

            foreach (int[] t in tris)
            {
                if (t[0] >= n || t[1] >= n || t[2] >= n) continue;
                if (Math.Abs(Cross(xs, ys, t[0], t[1], t[2])) < 1e-12) continue;
                _Triangles.Add(new DelTriangle(t[0], t[1], t[2]));
            }
            LinkNeighbours();
        }

        // e[k] is the triangle across the edge opposite vertex k; -1 on the hull.
        protected void LinkNeighbours()
        {
            var edgeOwner = new Dictionary<long, int>();
            for (int ti = 0; ti < _Triangles.Count; ti++)
            {
                DelTriangle t = _Triangles[ti];
                for (int k = 1; k <= 3; k++)
                {
                    int a = t.GetV(k % 3 + 1), b = t.GetV((k + 1) % 3 + 1);
                    long key = Math.Min(a, b) * 1000000007L + Math.Max(a, b);
                    if (edgeOwner.TryGetValue(key, out int other))
                    {
                        t.SetE(k, other);
                        DelTriangle o = _Triangles[other];
                        for (int j = 1; j <= 3; j++)
                            if (o.GetV(j) != a && o.GetV(j) != b) o.SetE(j, ti);
                    }
                    else
                    {
                        edgeOwner[key] = ti;
                        t.SetE(k, -1);
                    }
                }
            }
        }

        private static double Cross(List<double> xs, List<double> ys, int a, int b, int c)
        {
            return (xs[b] - xs[a]) * (ys[c] - ys[a]) - (ys[b] - ys[a]) * (xs[c] - xs[a]);
        }

        private static int[] Anticlockwise(List<double> xs, List<double> ys, int[] t)
        {
            return Cross(xs, ys, t[0], t[1], t[2]) < 0 ? new[] { t[0], t[2], t[1] } : t;
        }

        private static bool InCircumcircle(List<double> xs, List<double> ys, int[] t, double px, double py)
        {
            double ax = xs[t[0]] - px, ay = ys[t[0]] - py;
            double bx = xs[t[1]] - px, by = ys[t[1]] - py;
            double cx = xs[t[2]] - px, cy = ys[t[2]] - py;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by)
                       - (bx * bx + by * by) * (ax * cy - cx * ay)
                       + (cx * cx + cy * cy) * (ax * by - bx * ay);
            // The triangles are kept anticlockwise, so a positive determinant means inside.
            return det > 0;
        }
    }
}
