/*
 * Computes a concave outline of a point set in plan from its Delaunay triangulation. It counts how
 * many triangles use each edge and repeatedly removes the boundary triangle with the longest
 * qualifying outer edge. It then walks the remaining outer edges from vertex to vertex. Point
 * heights stay on the output points but are ignored in every length.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    public partial class EVDelaunay
    {
        /// <summary>
        /// The outline of the points in plan, anticlockwise: their Delaunay triangulation with
        /// boundary triangles peeled off, longest outer edge first, while that edge's squared plan
        /// length exceeds maxEdgeSqr and the peel leaves one simple outline. maxEdgeSqr of 0 or less
        /// peels nothing (the convex hull). Null for fewer than three points or no triangle.
        /// </summary>
        public static List<T3DVector> GetConcaveHull_LongestEdge(IEnumerable<T3DVector> points, double maxEdgeSqr)
        {
            List<T3DVector> pts = points.Where(p => p != null).ToList();
            if (pts.Count < 3)
                return null;
            EVDelaunay del = new EVDelaunay(pts, true);
            List<int[]> tris = del.Triangles.Where(t => t.IsValid()).Select(t => new[] { t.GetV(1), t.GetV(2), t.GetV(3) }).ToList();
            if (tris.Count == 0)
                return null;

            Dictionary<long, int> edgeUse = new Dictionary<long, int>();
            // Packs an edge into one key with the smaller index in the upper 32 bits, so (5, 2)
            // and (2, 5) both give (2 << 32) | 5.
            Func<int, int, long> key = (a, b) => a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
            foreach (int[] t in tris)
                for (int i = 0; i < 3; i++)
                {
                    long k = key(t[i], t[(i + 1) % 3]);
                    // Counts the triangles that use each edge: 1 marks an outer edge and 2 an
                    // inner one.
                    edgeUse[k] = edgeUse.TryGetValue(k, out int c) ? c + 1 : 1;
                }
            HashSet<int> onBoundary = new HashSet<int>();
            foreach (int[] t in tris)
                for (int i = 0; i < 3; i++)
                    if (edgeUse[key(t[i], t[(i + 1) % 3])] == 1)
                    {
                        // Holds the vertices on the current outline. A triangle whose third vertex
                        // is already here is never peeled, because removing it would make the
                        // outline touch itself at that vertex.
                        onBoundary.Add(t[i]);
                        onBoundary.Add(t[(i + 1) % 3]);
                    }

            Func<int, int, double> lenSqr = (a, b) =>
            {
                T3DVector p = del.GetPt(a), q = del.GetPt(b);
                // Squared length in X and Y only. For example, the edge from (0, 0) to (3, 4)
                // gives 25, which exceeds a maxEdgeSqr of 16 and so is a candidate.
                return (p.X - q.X) * (p.X - q.X) + (p.Y - q.Y) * (p.Y - q.Y);
            };

            while (maxEdgeSqr > 0 && tris.Count > 1)
            {
                int bestTri = -1;
                // Starting at maxEdgeSqr means only edges strictly longer than the limit qualify.
                double bestLen = maxEdgeSqr;
                for (int ti = 0; ti < tris.Count; ti++)
                {
                    int[] t = tris[ti];
                    for (int i = 0; i < 3; i++)
                    {
                        int a = t[i], b = t[(i + 1) % 3], third = t[(i + 2) % 3];
                        // A candidate edge must be an outer edge, and the vertex opposite it must
                        // still be off the outline.
                        if (edgeUse[key(a, b)] != 1 || onBoundary.Contains(third))
                            continue;
                        double l = lenSqr(a, b);
                        if (l > bestLen)
                        {
                            bestLen = l;
                            bestTri = ti;
                        }
                    }
                }
                if (bestTri < 0)
                    break;
                int[] removed = tris[bestTri];
                tris.RemoveAt(bestTri);
                for (int i = 0; i < 3; i++)
                {
                    // The peeled outer edge drops to 0 uses and the two inner edges drop to 1, so
                    // they become the new outline through the third vertex, which is now marked as
                    // on the boundary.
                    edgeUse[key(removed[i], removed[(i + 1) % 3])]--;
                    onBoundary.Add(removed[i]);
                }
            }

            // The outer edges, each from its start to its end as the triangles run (anticlockwise).
            Dictionary<int, int> next = new Dictionary<int, int>();
            foreach (int[] t in tris)
                for (int i = 0; i < 3; i++)
                    if (edgeUse[key(t[i], t[(i + 1) % 3])] == 1)
                        next[t[i]] = t[(i + 1) % 3];
            // Fewer than three outer edges cannot form a polygon.
            if (next.Count < 3)
                return null;

            List<T3DVector> hull = new List<T3DVector>();
            int start = next.Keys.First(), v = start;
            do
            {
                hull.Add(new T3DVector(del.GetPt(v)));
                // The walk returns null when a vertex has no outgoing outer edge, or when it takes
                // more steps than there are outer edges without getting back to the start.
                if (!next.TryGetValue(v, out v) || hull.Count > next.Count)
                    return null;
            } while (v != start);
            return hull;
        }
    }
}
