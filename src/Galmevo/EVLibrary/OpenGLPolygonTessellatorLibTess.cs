/*
 * Ear-clips a polygon into triangles. Triangulate first finds the Newell normal. It then
 * repeatedly scans the remaining corners for an ear: a convex corner whose triangle holds no other
 * remaining vertex. Each ear is recorded and its corner dropped, until three corners remain. IsEar
 * and Inside judge turning sense by dotting cross products with that normal, so the polygon may
 * lie in any plane and wind either way.
 */
using System;
using System.Collections.Generic;
using OpenTK;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Splits a simple polygon (no self-crossings, any turning sense, any plane) into triangles
    /// by ear clipping; Indices lists three vertex indices a triangle into Vertices.
    /// </summary>
    public class OpenGLPolygonTessellatorLibTess
    {
        public Vector3[] Vertices { get; private set; } = new Vector3[0];
        public List<int> Indices { get; } = new List<int>();

        /// <summary>False when the polygon has fewer than three points or cannot be split.</summary>
        public bool Triangulate(Vector3[] polygon)
        {
            Indices.Clear();
            // Vertices keeps the caller's array itself, and Indices refer into it.
            Vertices = polygon ?? new Vector3[0];
            int n = Vertices.Length;
            if (n < 3) return false;

            // Newell's normal gives the polygon's plane and turning sense.
            Vector3 normal = Vector3.Zero;
            // For the square (0,0,0),(1,0,0),(1,1,0),(0,1,0), only the edge from (1,1,0) to
            // (0,1,0) adds to Z: (1-0)*(1+1) = 2, giving the normal (0,0,2).
            for (int i = 0; i < n; i++)
            {
                Vector3 a = Vertices[i], b = Vertices[(i + 1) % n];
                normal.X += (a.Y - b.Y) * (a.Z + b.Z);
                normal.Y += (a.Z - b.Z) * (a.X + b.X);
                normal.Z += (a.X - b.X) * (a.Y + b.Y);
            }
            // A near-zero normal means the points are collinear or cancel out, so no turning sense
            // exists.
            if (normal.LengthSquared < 1e-20f) return false;

            var remaining = new List<int>();
            for (int i = 0; i < n; i++) remaining.Add(i);
            int guard = 0;
            // Each pass removes one corner, so n - 3 passes are enough; n*n bounds the loop.
            while (remaining.Count > 3 && guard++ < n * n)
            {
                bool clipped = false;
                for (int i = 0; i < remaining.Count; i++)
                {
                    int ip = remaining[(i + remaining.Count - 1) % remaining.Count], ic = remaining[i], inx = remaining[(i + 1) % remaining.Count];
                    // In the square example, at i = 0 the corner 3,0,1 is convex and vertex 2 lies
                    // outside it. So triangle 3,0,1 is taken, and 1,2,3 is left for the final
                    // triangle.
                    if (!IsEar(ip, ic, inx, remaining, normal)) continue;
                    Indices.Add(ip); Indices.Add(ic); Indices.Add(inx);
                    remaining.RemoveAt(i);
                    clipped = true;
                    break;
                }
                // No ear in a full pass means the polygon cannot be split this way. Any Indices
                // already added are left in place.
                if (!clipped) return false;
            }
            if (remaining.Count == 3)
            {
                Indices.Add(remaining[0]); Indices.Add(remaining[1]); Indices.Add(remaining[2]);
            }
            return Indices.Count > 0;
        }

        private bool IsEar(int ip, int ic, int inx, List<int> remaining, Vector3 normal)
        {
            // A straight corner gives a zero dot product in the convexity test and is rejected as
            // well.
            Vector3 a = Vertices[ip], b = Vertices[ic], c = Vertices[inx];
            // A convex corner turns the polygon's way.
            if (Vector3.Dot(Vector3.Cross(b - a, c - b), normal) <= 0) return false;
            foreach (int k in remaining)
            {
                if (k == ip || k == ic || k == inx) continue;
                // Inside counts points on the triangle's edges as inside, so a vertex touching the
                // ear blocks it.
                if (Inside(Vertices[k], a, b, c, normal)) return false;
            }
            return true;
        }

        private static bool Inside(Vector3 p, Vector3 a, Vector3 b, Vector3 c, Vector3 normal)
        {
            return Vector3.Dot(Vector3.Cross(b - a, p - a), normal) >= 0
                && Vector3.Dot(Vector3.Cross(c - b, p - b), normal) >= 0
                && Vector3.Dot(Vector3.Cross(a - c, p - c), normal) >= 0;
        }
    }
}
