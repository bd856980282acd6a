using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>Operations on a list of points taken as a polyline or polygon.</summary>
    public static class CoordinateListExtensions
    {
        /// <summary>The distance from origin along the ray (cos, sin) in plan to where it first meets the line; double.MaxValue when it meets none.</summary>
        public static double DistanceToIntercept(this List<T3DVector> points, T3DVector origin, double cos, double sin)
        {
            return EVGeometricAlgor.DistanceToIntercept(points, origin, cos, sin);
        }

        /// <summary>A copy of the polygon with points put in so that no two neighbours are more than spacing apart.</summary>
        public static List<T3DVector> GetPolygonMinSpacing(this List<T3DVector> points, double spacing)
        {
            List<T3DVector> copy = points.Select(p => new T3DVector(p)).ToList();
            EVGeometricAlgor.SetPolygonMinSpacing(copy, spacing);
            return copy;
        }

        /// <summary>
        /// The line moved sideways by distance in plan, each point keeping its Z: a closed polygon
        /// grows outward (shrinks with inward), an open line moves to its left (right with inward).
        /// Gives the resulting rings; none when the polygon collapses.
        /// </summary>
        public static List<List<T3DVector>> Offset(this List<T3DVector> points, bool closed, double distance, bool inward)
        {
            var result = new List<List<T3DVector>>();
            double d = inward ? -distance : distance;
            if (closed)
            {
                var ring = new List<T3DVector>();
                EVGeometricAlgor.FindPolygonByOffset(points, ring, -d);
                // a polygon offset inward past its width turns inside out: its area changes sign
                if (ring.Count >= 3 && Math.Sign(EVGeometricAlgor.Get2DArea(ring)) == Math.Sign(EVGeometricAlgor.Get2DArea(points)))
                    result.Add(ring);
                return result;
            }
            var line = new List<T3DVector>();
            for (int i = 0; i < points.Count; i++)
            {
                T3DVector prev = points[Math.Max(0, i - 1)], next = points[Math.Min(points.Count - 1, i + 1)];
                double dx = next.X - prev.X, dy = next.Y - prev.Y, len = Math.Sqrt(dx * dx + dy * dy);
                if (len < 1e-12) { line.Add(new T3DVector(points[i])); continue; }
                line.Add(new T3DVector(points[i].X - dy / len * d, points[i].Y + dx / len * d, points[i].Z));
            }
            if (line.Count > 1) result.Add(line);
            return result;
        }
    }
}
