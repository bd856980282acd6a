using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>Contours of a Delaunay surface.</summary>
    public partial class EVDelaunay
    {
        private List<ContourLevel> _DefaultContours;

        /// <summary>The contours at min, min + spacing, ... up to max.</summary>
        public List<ContourLevel> CalcContours(double minZ, double maxZ, double spacing)
        {
            return CalcContoursSinglePass(minZ, maxZ, spacing);
        }

        /// <summary>
        /// The contours at start, then every |delta| towards end (end included when it falls on a
        /// step), all cut in one pass over the triangles. The segments each triangle gives at a level
        /// are joined end to end into lines.
        /// </summary>
        public List<ContourLevel> CalcContoursSinglePass(double start, double end, double delta)
        {
            var levels = new List<ContourLevel>();
            double step = Math.Abs(delta);
            double dir = end >= start ? 1 : -1;
            int count = step < 1e-9 ? 1 : (int)Math.Floor(Math.Abs(end - start) / step + 1e-9) + 1;
            for (int i = 0; i < count; i++) levels.Add(new ContourLevel(start + dir * i * step));

            var segments = levels.Select(_ => new List<(T3DVector a, T3DVector b)>()).ToList();
            foreach (DelTriangle t in _Triangles)
            {
                T3DVector[] c = { _Points[t.GetV(1)], _Points[t.GetV(2)], _Points[t.GetV(3)] };
                double lo = c.Min(p => p.Z), hi = c.Max(p => p.Z);
                for (int li = 0; li < levels.Count; li++)
                {
                    double z = levels[li].Level;
                    if (z < lo || z > hi || hi - lo < 1e-12) continue;
                    var cuts = new List<T3DVector>();
                    for (int k = 0; k < 3; k++)
                    {
                        T3DVector a = c[k], b = c[(k + 1) % 3];
                        if ((a.Z - z) * (b.Z - z) > 0 || Math.Abs(a.Z - b.Z) < 1e-12) continue;
                        double s = (z - a.Z) / (b.Z - a.Z);
                        var p = new T3DVector(a.X + s * (b.X - a.X), a.Y + s * (b.Y - a.Y), z);
                        if (!cuts.Any(q => T3DVector.Distance2D(q, p) < 1e-9)) cuts.Add(p);
                    }
                    if (cuts.Count == 2) segments[li].Add((cuts[0], cuts[1]));
                }
            }
            for (int li = 0; li < levels.Count; li++)
                levels[li]._Lines.AddRange(JoinSegments(segments[li]));
            return levels;
        }

        // Chains segments that share end points (within 1e-6 in plan) into lines.
        private static List<ContourLine> JoinSegments(List<(T3DVector a, T3DVector b)> segs)
        {
            var lines = new List<ContourLine>();
            var left = new List<(T3DVector a, T3DVector b)>(segs);
            bool Same(T3DVector p, T3DVector q) => T3DVector.Distance2D(p, q) < 1e-6;
            while (left.Count > 0)
            {
                var chain = new LinkedList<T3DVector>();
                chain.AddLast(left[0].a);
                chain.AddLast(left[0].b);
                left.RemoveAt(0);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    for (int i = 0; i < left.Count; i++)
                    {
                        var (a, b) = left[i];
                        if (Same(chain.Last.Value, a)) chain.AddLast(b);
                        else if (Same(chain.Last.Value, b)) chain.AddLast(a);
                        else if (Same(chain.First.Value, a)) chain.AddFirst(b);
                        else if (Same(chain.First.Value, b)) chain.AddFirst(a);
                        else continue;
                        left.RemoveAt(i);
                        grown = true;
                        break;
                    }
                }
                lines.Add(new ContourLine { Line = chain.ToList() });
            }
            return lines;
        }

        /// <summary>
        /// Works out the default contours: about ten levels over the surface's height, at a round
        /// interval (1, 2 or 5 times a power of ten). Kept until recalc asks for them again.
        /// </summary>
        public void CalcDefaultContours(bool recalc)
        {
            if (_DefaultContours != null && !recalc) return;
            if (_Points.Count == 0)
            {
                _DefaultContours = new List<ContourLevel>();
                return;
            }
            double minZ = _Points.Min(p => p.Z), maxZ = _Points.Max(p => p.Z);
            double range = maxZ - minZ;
            if (range < 1e-9)
            {
                _DefaultContours = CalcContoursSinglePass(minZ, minZ, 0);
                return;
            }
            double raw = range / 10, mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double interval = raw / mag <= 1 ? mag : raw / mag <= 2 ? 2 * mag : raw / mag <= 5 ? 5 * mag : 10 * mag;
            _DefaultContours = CalcContoursSinglePass(Math.Ceiling(minZ / interval) * interval, maxZ, interval);
        }

        public List<ContourLevel> GetDefaultContours()
        {
            if (_DefaultContours == null) CalcDefaultContours(false);
            return _DefaultContours;
        }
    }
}
