using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>Intersections in plan (X, Y) of lines, circles and polygons; Z is carried along the first object.</summary>
    public static partial class EVGeometricAlgor
    {
        /// <summary>Where segments a1-a2 and b1-b2 cross in plan: mu along a, nu along b (both 0..1 within eps); false when parallel or apart.</summary>
        private static bool SegmentCross2D(T3DVector a1, T3DVector a2, T3DVector b1, T3DVector b2, double eps, out double mu, out double nu)
        {
            double ax = a2.X - a1.X, ay = a2.Y - a1.Y, bx = b2.X - b1.X, by = b2.Y - b1.Y;
            double denom = ax * by - ay * bx;
            mu = nu = 0;
            if (Math.Abs(denom) < 1e-12) return false;
            double wx = b1.X - a1.X, wy = b1.Y - a1.Y;
            mu = (wx * by - wy * bx) / denom;
            nu = (wx * ay - wy * ax) / denom;
            return mu >= -eps && mu <= 1 + eps && nu >= -eps && nu <= 1 + eps;
        }

        /// <summary>
        /// True when the full lines through p1-p2 and p3-p4 meet in plan; t is where, along p1-p2
        /// (0 at p1, 1 at p2; any value, the lines being unbounded).
        /// </summary>
        public static bool FullLineIntercept(T3DVector p1, T3DVector p2, T3DVector p3, T3DVector p4, out double t)
        {
            double ax = p2.X - p1.X, ay = p2.Y - p1.Y, bx = p4.X - p3.X, by = p4.Y - p3.Y;
            double denom = ax * by - ay * bx;
            t = 0;
            if (Math.Abs(denom) < 1e-12) return false;
            t = ((p3.X - p1.X) * by - (p3.Y - p1.Y) * bx) / denom;
            return true;
        }

        /// <summary>The points where circles (centre c, radius r) meet in plan, at the mean Z of the centres; both null when they do not meet.</summary>
        public static void IntersectionTwoCircles2D(T3DVector c1, double r1, T3DVector c2, double r2, out T3DVector pos1, out T3DVector pos2)
        {
            pos1 = pos2 = null;
            double dx = c2.X - c1.X, dy = c2.Y - c1.Y;
            double d = Math.Sqrt(dx * dx + dy * dy);
            if (d < 1e-12 || d > r1 + r2 || d < Math.Abs(r1 - r2)) return;
            double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            double h = Math.Sqrt(Math.Max(0, r1 * r1 - a * a));
            double mx = c1.X + a * dx / d, my = c1.Y + a * dy / d, z = (c1.Z + c2.Z) / 2;
            pos1 = new T3DVector(mx + h * dy / d, my - h * dx / d, z);
            pos2 = new T3DVector(mx - h * dy / d, my + h * dx / d, z);
        }

        /// <summary>
        /// Fills crossings with the points where segment u1-u2 crosses the edges of the closed
        /// polygon in plan, ordered along the segment (Mu 0..1), Z taken along the segment; returns their number.
        /// </summary>
        public static int CountIntersectionsLineToPolygon(T3DVector u1, T3DVector u2, List<T3DVector> polygon, List<T4DVector> crossings, double eps)
        {
            crossings.Clear();
            int n = polygon.Count;
            for (int i = 0; i < n && n > 1; i++)
            {
                if (!SegmentCross2D(u1, u2, polygon[i], polygon[(i + 1) % n], eps, out double mu, out _)) continue;
                mu = Math.Max(0, Math.Min(1, mu));
                // a crossing at a polygon vertex is met by both edges there: keep one
                if (crossings.Any(c => Math.Abs(c.Mu - mu) < eps)) continue;
                var p = new T4DVector(u1.X + mu * (u2.X - u1.X), u1.Y + mu * (u2.Y - u1.Y), u1.Z + mu * (u2.Z - u1.Z));
                p.Mu = mu;
                crossings.Add(p);
            }
            crossings.Sort((a, b) => a.Mu.CompareTo(b.Mu));
            return crossings.Count;
        }

        /// <summary>Leaves in points only those whose view coordinates (by trans) lie inside the polygon in plan, or within eps of its edge.</summary>
        public static void ClipPointsToPolygon(List<T3DVector> polygon, List<T3DVector> points, T3DBaseViewTrans trans, double eps)
        {
            T3DVector u = new T3DVector();
            points.RemoveAll(p =>
            {
                trans.Transform(p, u);
                return !Is2DPtInside(polygon, u, eps);
            });
        }

        /// <summary>The segments of a polyline entity (a polygon's closing one too).</summary>
        private static IEnumerable<Tuple<T3DVector, T3DVector>> Segments(PolylineClass line)
        {
            return new EVPolyline(line.Closed, line.CoordsList).LineSegments();
        }

        /// <summary>Fills list with the points where the two lines cross in plan, Z along the first.</summary>
        public static void FindAllIntersectionsLineLine(PolylineClass a, PolylineClass b, List<T3DVector> list)
        {
            list.Clear();
            foreach (var sa in Segments(a))
                foreach (var sb in Segments(b))
                {
                    if (!SegmentCross2D(sa.Item1, sa.Item2, sb.Item1, sb.Item2, 1e-9, out double mu, out _)) continue;
                    T3DVector p = T3DVector.FindIntermediate(sa.Item1, sa.Item2, Math.Max(0, Math.Min(1, mu)));
                    if (!list.Any(q => Distance2D(p, q) < 1e-6)) list.Add(p);
                }
        }

        /// <summary>Fills list with the points where the two circles meet in plan.</summary>
        public static void FindAllIntersectionsCircleCircle(CircleClass a, CircleClass b, List<T3DVector> list)
        {
            list.Clear();
            IntersectionTwoCircles2D(a.Coords, a.Radius, b.Coords, b.Radius, out T3DVector p1, out T3DVector p2);
            if (p1 == null) return;
            list.Add(p1);
            if (Distance2D(p1, p2) > 1e-6) list.Add(p2);
        }

        /// <summary>Fills list with the points where the line crosses the circle in plan, Z along the line.</summary>
        public static void FindAllIntersectionsCircleLine(CircleClass circle, PolylineClass line, List<T3DVector> list)
        {
            list.Clear();
            T3DVector c = circle.Coords;
            double r = circle.Radius;
            foreach (var s in Segments(line))
            {
                double dx = s.Item2.X - s.Item1.X, dy = s.Item2.Y - s.Item1.Y;
                double fx = s.Item1.X - c.X, fy = s.Item1.Y - c.Y;
                double qa = dx * dx + dy * dy, qb = 2 * (fx * dx + fy * dy), qc = fx * fx + fy * fy - r * r;
                double disc = qb * qb - 4 * qa * qc;
                if (qa < 1e-12 || disc < 0) continue;
                double root = Math.Sqrt(disc);
                foreach (double t in new[] { (-qb - root) / (2 * qa), (-qb + root) / (2 * qa) })
                {
                    if (t < 0 || t > 1) continue;
                    T3DVector p = T3DVector.FindIntermediate(s.Item1, s.Item2, t);
                    if (!list.Any(q => Distance2D(p, q) < 1e-6)) list.Add(p);
                }
            }
        }

        /// <summary>
        /// The line through the points with its loops cut out: where a segment crosses a later one
        /// (in plan), the points between are dropped and the crossing point put in their place.
        /// </summary>
        public static List<T3DVector> RemoveLoops(T3DVector[] points)
        {
            var pts = new List<T3DVector>(points);
            for (int i = 0; i < pts.Count - 1; i++)
            {
                for (int j = pts.Count - 2; j > i + 1; j--)
                {
                    if (!SegmentCross2D(pts[i], pts[i + 1], pts[j], pts[j + 1], 0, out double mu, out _)) continue;
                    T3DVector cross = T3DVector.FindIntermediate(pts[i], pts[i + 1], mu);
                    pts.RemoveRange(i + 1, j - i);
                    pts.Insert(i + 1, cross);
                    break;
                }
            }
            return pts;
        }
    }
}
