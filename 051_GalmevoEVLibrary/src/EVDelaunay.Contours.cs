using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>Contours of equal elevation over the surface.</summary>
    public partial class EVDelaunay
    {
        private List<ContourLevel> _DefaultContours;

        /// <summary>
        /// The contours at from, from + step, ... up to to (the first level is always made); each
        /// level's lines cut through every triangle in one pass and joined end to end.
        /// </summary>
        public List<ContourLevel> CalcContoursSinglePass(double from, double to, double step)
        {
            var levels = new List<ContourLevel> { new ContourLevel(from) };
            if (step != 0)
            {
                for (int i = 1; ; i++)
                {
                    double level = from + i * step;
                    if (step > 0 ? level > to + 1e-9 : level < to - 1e-9) break;
                    levels.Add(new ContourLevel(level));
                }
            }
            foreach (ContourLevel cl in levels)
            {
                var segs = new List<List<T3DVector>>();
                foreach (DelTriangle tri in _Triangles)
                {
                    var cut = new List<T3DVector>();
                    for (int k = 1; k <= 3; k++)
                    {
                        T3DVector p = _Points[tri.GetV(k)], q = _Points[tri.GetV(k % 3 + 1)];
                        if ((p.Z < cl.Level) == (q.Z < cl.Level)) continue;
                        double f = (cl.Level - p.Z) / (q.Z - p.Z);
                        cut.Add(new T3DVector(p.X + f * (q.X - p.X), p.Y + f * (q.Y - p.Y), cl.Level));
                    }
                    if (cut.Count == 2) segs.Add(cut);
                }
                foreach (var line in ContourLevel.Chains(segs)) cl._Lines.Add(new ContourLine(line));
            }
            return levels;
        }

        /// <summary>
        /// Works out the surface's contours at a round interval giving about ten levels over its
        /// height; with keepExisting, contours worked out before are kept.
        /// </summary>
        public void CalcDefaultContours(bool keepExisting)
        {
            if (keepExisting && _DefaultContours != null) return;
            _DefaultContours = new List<ContourLevel>();
            if (_Points.Count == 0) return;
            double minZ = _Points.Min(p => p.Z), maxZ = _Points.Max(p => p.Z);
            if (maxZ - minZ <= 0) return;
            double raw = (maxZ - minZ) / 10;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double interval = new[] { 1.0, 2.0, 5.0, 10.0 }.Select(m => m * mag).First(v => v >= raw);
            double first = Math.Ceiling(minZ / interval) * interval;
            if (first > maxZ) return;
            _DefaultContours = CalcContoursSinglePass(first, maxZ, interval);
        }

        /// <summary>The contours CalcDefaultContours made (empty before it ran).</summary>
        public List<ContourLevel> GetDefaultContours() => _DefaultContours ?? new List<ContourLevel>();
    }
}
