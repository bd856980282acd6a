using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary.Clipper;

namespace Galmevo.EVLibrary
{
    public partial class DelTriangle
    {
        /// <summary>Centre of the circle through the corners in plan (Z 0); set by EVDelaunay.GetTri.</summary>
        public T3DVector CircumCentre { get; internal set; }
    }

    /// <summary>
    /// Voronoi regions, nearest neighbours, surfaces grown outwards and surfaces kept to a least
    /// size, for zones of influence around blast holes.
    /// </summary>
    public partial class EVDelaunay
    {
        public int NumTri => _Triangles.Count;

        /// <summary>The data points: every point but the helper points a least-size surface added.</summary>
        public IEnumerable<Tagged3DVector> DataPoints()
        {
            return _Points.Where(p => p.FieldID != DelPointID.Super);
        }

        public BaseTriangle GetTri(int i)
        {
            DelTriangle t = _Triangles[i];
            if (t.CircumCentre == null) t.CircumCentre = CircumCentreOf(t);
            return t;
        }

        private T3DVector CircumCentreOf(DelTriangle t)
        {
            T3DVector a = _Points[t.GetV(1)], b = _Points[t.GetV(2)], c = _Points[t.GetV(3)];
            double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
            return new T3DVector(
                (a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d,
                (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d,
                0);
        }

        /// <summary>The Voronoi region of point i: the circumcentres of the triangles round it, anticlockwise.</summary>
        public IEnumerable<T3DVector> GetVoronoiPolygon(int i)
        {
            return GetVoronoiPolygon(i, out _);
        }

        /// <summary>
        /// The circumcentres of the triangles having point i as a corner, anticlockwise about it,
        /// and those triangles' indices in the same order. A point on the outline has an open fan:
        /// its region is closed far out on the bisectors of its two outline edges, and UNSETINDEX
        /// ends the triangle list to mark that it reaches outside (the caller clips it to its boundary).
        /// </summary>
        public List<T3DVector> GetVoronoiPolygon(int i, out List<int> tris)
        {
            T3DVector p = _Points[i];
            tris = new List<int>();
            for (int t = 0; t < _Triangles.Count; t++)
            {
                if (_Triangles[t].IsVert(i)) tris.Add(t);
            }
            T3DVector end = tris.Count == 0 ? _Points.OrderBy(q => T3DVector.Distance2D(p, q)).Last() : p;
            double span = T3DVector.Distance2D(p, end);
            if (span > 0)
            {
                // Points on one line make no triangles: the region is the strip between the
                // bisectors with the neighbours on each side, reaching far out across the line.
                double ux = (end.X - p.X) / span, uy = (end.Y - p.Y) / span, reach = 10 * span;
                List<double> along = _Points.Select(q => (q.X - p.X) * ux + (q.Y - p.Y) * uy).ToList();
                double lo = along.Where(a => a < 0).DefaultIfEmpty(-2 * reach).Max() / 2, hi = along.Where(a => a > 0).DefaultIfEmpty(2 * reach).Min() / 2;
                tris.Add(UNSETINDEX);
                return new[] { lo, hi, hi, lo }.Select((a, k) => new T3DVector(p.X + a * ux + (k < 2 ? reach : -reach) * uy, p.Y + a * uy - (k < 2 ? reach : -reach) * ux, p.Z)).ToList();
            }
            tris = tris.OrderBy(t => AngleAbout(p, _Triangles[t])).ToList();
            List<T3DVector> region = tris.Select(t => new T3DVector(((DelTriangle)GetTri(t)).CircumCentre)).ToList();
            // An edge (i, v) of only one triangle is on the outline; its bisector runs out from that
            // triangle's circumcentre, away from the triangle's third corner.
            var open = new List<T3DVector>();
            var corners = tris.SelectMany(t => Enumerable.Range(1, 3).Select(k => _Triangles[t].GetV(k))).Where(v => v != i).ToList();
            double far = 10 * corners.Select(v => T3DVector.Distance2D(p, _Points[v])).DefaultIfEmpty(0).Max();
            foreach (int t in tris)
                foreach (int v in Enumerable.Range(1, 3).Select(k => _Triangles[t].GetV(k)).Where(v => v != i && corners.Count(c => c == v) == 1))
                {
                    T3DVector q = _Points[v], w = _Points[Enumerable.Range(1, 3).Select(k => _Triangles[t].GetV(k)).First(x => x != i && x != v)];
                    double nx = -(q.Y - p.Y), ny = q.X - p.X, len = Math.Sqrt(nx * nx + ny * ny);
                    if (nx * (w.X - p.X) + ny * (w.Y - p.Y) > 0) { nx = -nx; ny = -ny; }
                    T3DVector c = ((DelTriangle)GetTri(t)).CircumCentre;
                    open.Add(new T3DVector(c.X + nx / len * far, c.Y + ny / len * far, c.Z));
                }
            if (open.Count == 0) return region;
            tris.Add(UNSETINDEX);
            // The region of a point is convex round it, so its corners go anticlockwise by angle.
            return region.Concat(open).OrderBy(v => Math.Atan2(v.Y - p.Y, v.X - p.X)).ToList();
        }

        private double AngleAbout(T3DVector p, DelTriangle t)
        {
            double x = 0, y = 0;
            for (int k = 1; k <= 3; k++)
            {
                x += _Points[t.GetV(k)].X;
                y += _Points[t.GetV(k)].Y;
            }
            return Math.Atan2(y / 3 - p.Y, x / 3 - p.X);
        }

        /// <summary>Plan distance from point i to the nearest other point; 0 when there is no other point.</summary>
        public double FindDistanceToNearestNeighbour(int i)
        {
            T3DVector p = _Points[i];
            double best = double.MaxValue;
            for (int j = 0; j < _Points.Count; j++)
            {
                if (j == i) continue;
                double d = T3DVector.Distance2D(p, _Points[j]);
                if (d < best) best = d;
            }
            return best == double.MaxValue ? 0 : best;
        }

        /// <summary>
        /// Sets coord.Z to the surface's level above it, trying triangle start first and leaving
        /// there the triangle found; false outside the surface. Where coord lies on an edge shared
        /// by triangles, each gives the same level, so the target point the caller drapes towards
        /// does not change the answer.
        /// </summary>
        public bool CalcElevationNearest(T3DVector coord, ref int start, T3DVector target)
        {
            return CalcElevationSpecial(coord, ref start);
        }

        /// <summary>
        /// A surface of the points (duplicates in plan dropped) that spans at least minExtent each
        /// way in plan: where the points span less, or are too few to make triangles, helper
        /// points (tagged Super) are put at the corners of a square of that size round them, at
        /// their mean level.
        /// </summary>
        public static EVDelaunay MakeDelaunayMinExtents(IEnumerable<T3DVector> points, double minExtent)
        {
            List<T3DVector> list = points.Where(p => p != null).ToList();
            if (list.Count == 0) return new EVDelaunay(list, true);
            double minX = list.Min(p => p.X), maxX = list.Max(p => p.X);
            double minY = list.Min(p => p.Y), maxY = list.Max(p => p.Y);
            var surface = new EVDelaunay(list, true);
            if (maxX - minX >= minExtent && maxY - minY >= minExtent && surface.NumTri > 0) return surface;

            double midX = (minX + maxX) / 2, midY = (minY + maxY) / 2;
            double half = Math.Max(minExtent, Math.Max(maxX - minX, maxY - minY)) / 2 + minExtent;
            double z = list.Average(p => p.Z);
            var all = new List<T3DVector>(list)
            {
                new Tagged3DVector(midX - half, midY - half, z, DelPointID.Super),
                new Tagged3DVector(midX + half, midY - half, z, DelPointID.Super),
                new Tagged3DVector(midX + half, midY + half, z, DelPointID.Super),
                new Tagged3DVector(midX - half, midY + half, z, DelPointID.Super)
            };
            return new EVDelaunay(all, true);
        }

        /// <summary>
        /// Points on rings round the surface's outline, the first ring distance out and each next
        /// one distance further, spaced along each ring no more than maxSpacing apart, and each
        /// within its ring's distance and maxSpacing of a data point (an outline edge between data
        /// points far apart, e.g. one mistyped far off, is not filled along its length). With
        /// includeOriginals the surface's own data points come first; with keepElevation each
        /// grown point takes the level of the nearest data point, else the mean level; with
        /// dropDuplicates a point within a thousandth of maxSpacing of one already made is left out.
        /// </summary>
        public List<T3DVector> GrowOutwards(double distance, double maxSpacing, int rings, bool includeOriginals, bool keepElevation, bool dropDuplicates)
        {
            var result = new List<T3DVector>();
            List<T3DVector> data = DataPoints().Select(p => new T3DVector(p)).ToList();
            if (includeOriginals) result.AddRange(data);
            if (data.Count == 0) return result;
            List<T3DVector> outline = GetBoundaryPoints();
            if (outline.Count < 3) outline = data;
            double meanZ = data.Average(p => p.Z);
            double tol = maxSpacing / 1000;
            for (int r = 1; r <= rings; r++)
            {
                var outer = ClipperInterface.Offset(new List<List<T3DVector>> { outline }, true, distance * r, true);
                foreach (List<T3DVector> ring in outer)
                {
                    for (int k = 0; k < ring.Count; k++)
                    {
                        T3DVector a = ring[k], b = ring[(k + 1) % ring.Count];
                        int steps = Math.Max(1, (int)Math.Ceiling(T3DVector.Distance2D(a, b) / maxSpacing));
                        for (int s = 0; s < steps; s++)
                        {
                            double f = (double)s / steps;
                            var p = new T3DVector(a.X + f * (b.X - a.X), a.Y + f * (b.Y - a.Y), meanZ);
                            T3DVector nearest = data.OrderBy(d => T3DVector.Distance2D(d, p)).First();
                            if (T3DVector.Distance2D(nearest, p) > distance * r + maxSpacing) continue;
                            if (keepElevation)
                                p.Z = nearest.Z;
                            if (dropDuplicates && result.Any(q => T3DVector.Distance2D(q, p) < tol)) continue;
                            result.Add(p);
                        }
                    }
                }
            }
            return result;
        }
    }
}
