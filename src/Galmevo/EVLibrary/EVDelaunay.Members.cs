using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.EVLibrary
{
    /// <summary>Copies, XML, line intercepts, draping and vertex search of a Delaunay surface.</summary>
    [XSerializable]
    public partial class EVDelaunay : ICloneable, IXmlSerializable
    {
        // Parameters along a segment closer than this count as one place.
        private const double SegmentTolerance = 1e-9;

        /// <summary>An empty surface, filled by ReadXml.</summary>
        public EVDelaunay()
        {
        }

        public virtual object Clone()
        {
            EVDelaunay copy = new EVDelaunay();
            CopyTo(copy);
            return copy;
        }

        /// <summary>Copies the points and triangles into an empty surface.</summary>
        protected void CopyTo(EVDelaunay copy)
        {
            foreach (Tagged3DVector p in _Points) copy._Points.Add((Tagged3DVector)p.Clone());
            foreach (DelTriangle t in _Triangles) copy._Triangles.Add(new DelTriangle(t.GetV(1), t.GetV(2), t.GetV(3)));
            copy.LinkNeighbours();
        }

        #region XML

        public XmlSchema GetSchema() => null;

        /// <summary>Reads the points and triangulates them again.</summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader is XmlExtendedReader xr)
            {
                List<T3DVector> points = new List<T3DVector>();
                xr.ReadList("Points", points);
                _Points.Clear();
                foreach (T3DVector p in points) _Points.Add(new Tagged3DVector(p, DelPointID.Original));
                Triangulate();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteList("Points", _Points.Select(p => new T3DVector(p)).ToList());
            }
        }

        #endregion

        /// <summary>
        /// Where the line through vec's start along its direction meets the surface; forwardOnly
        /// takes only hits ahead of the start. The hit nearest the start wins. triFound is the
        /// triangle hit (tried first as a hint). Returns 0 on a hit, -1 without one.
        /// </summary>
        public int FindLineIntercept(PolarVector vec, bool forwardOnly, ref T3DVector intP, ref int triFound)
        {
            if (vec == null || _Triangles.Count == 0) return -1;
            T3DVector org = vec.StartPt;
            T3DVector dir = vec.ToVector();
            double len = Math.Sqrt(dir.X * dir.X + dir.Y * dir.Y + dir.Z * dir.Z);
            if (len < SegmentTolerance) return -1;

            if (triFound >= 0 && triFound < _Triangles.Count &&
                RayHitsTriangle(_Triangles[triFound], org, dir, out double hint) && (!forwardOnly || hint >= 0))
            {
                intP = org + hint * dir;
                return 0;
            }

            int best = UNSETINDEX;
            double bestT = 0;
            for (int i = 0; i < _Triangles.Count; i++)
            {
                if (!RayHitsTriangle(_Triangles[i], org, dir, out double t)) continue;
                if (forwardOnly && t < 0) continue;
                if (best == UNSETINDEX || Math.Abs(t) < Math.Abs(bestT))
                {
                    best = i;
                    bestT = t;
                }
            }
            if (best == UNSETINDEX) return -1;
            triFound = best;
            intP = org + bestT * dir;
            return 0;
        }

        // Moller-Trumbore: t is the line parameter of the hit (org + t*dir).
        private bool RayHitsTriangle(DelTriangle tri, T3DVector org, T3DVector dir, out double t)
        {
            t = 0;
            T3DVector a = _Points[tri.GetV(1)], b = _Points[tri.GetV(2)], c = _Points[tri.GetV(3)];
            T3DVector e1 = b - a, e2 = c - a;
            T3DVector p = T3DVector.CrossProduct(dir, e2);
            double det = T3DVector.DotProduct(e1, p);
            if (Math.Abs(det) < 1e-12) return false;
            double inv = 1.0 / det;
            T3DVector s = org - a;
            double u = T3DVector.DotProduct(s, p) * inv;
            const double eps = 1e-9;
            if (u < -eps || u > 1 + eps) return false;
            T3DVector q = T3DVector.CrossProduct(s, e1);
            double v = T3DVector.DotProduct(dir, q) * inv;
            if (v < -eps || u + v > 1 + eps) return false;
            t = T3DVector.DotProduct(e2, q) * inv;
            return true;
        }

        /// <summary>
        /// Drapes the polyline over the surface: each segment gets its ends and the points where it
        /// crosses triangle edges in plan, at the surface's level; places off the surface are left
        /// out. closePoly adds the segment from the last point back to the first.
        /// </summary>
        public void CreatePolySegment(List<T3DVector> poly, out List<T3DVector> resultCol, bool closePoly)
        {
            resultCol = new List<T3DVector>();
            if (poly == null || poly.Count == 0) return;
            int segs = closePoly && poly.Count > 2 ? poly.Count : poly.Count - 1;
            if (segs <= 0)
            {
                T3DVector only = new T3DVector(poly[0]);
                if (CalcElevation(only.X, only.Y, out double z)) { only.Z = z; resultCol.Add(only); }
                return;
            }
            for (int i = 0; i < segs; i++)
            {
                T3DVector p1 = poly[i], p2 = poly[(i + 1) % poly.Count];
                bool last = i == segs - 1;
                foreach (T3DVector p in DrapeSegment(p1, p2, last && !closePoly))
                {
                    if (resultCol.Count > 0 && T3DVector.Distance2D(resultCol[resultCol.Count - 1], p) < SegmentTolerance) continue;
                    resultCol.Add(p);
                }
            }
        }

        // The draped points of p1-p2 in order along it; the end point only when withEnd.
        private List<T3DVector> DrapeSegment(T3DVector p1, T3DVector p2, bool withEnd)
        {
            var places = new List<(double s, double z)>();
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            if (CalcElevation(p1.X, p1.Y, out double z1)) places.Add((0, z1));
            if (withEnd && CalcElevation(p2.X, p2.Y, out double z2)) places.Add((1, z2));

            foreach (DelTriangle t in _Triangles)
            {
                for (int k = 1; k <= 3; k++)
                {
                    T3DVector a = _Points[t.GetV(k)], b = _Points[t.GetV(k % 3 + 1)];
                    double ex = b.X - a.X, ey = b.Y - a.Y;
                    double den = dx * ey - dy * ex;
                    if (Math.Abs(den) < 1e-12) continue;
                    double wx = a.X - p1.X, wy = a.Y - p1.Y;
                    double s = (wx * ey - wy * ex) / den;   // along the segment
                    double r = (wx * dy - wy * dx) / den;   // along the edge
                    if (s <= SegmentTolerance || s >= 1 - SegmentTolerance || r < 0 || r > 1) continue;
                    places.Add((s, a.Z + r * (b.Z - a.Z)));
                }
            }

            places.Sort((x, y) => x.s.CompareTo(y.s));
            var result = new List<T3DVector>();
            double prev = double.NaN;
            foreach (var (s, z) in places)
            {
                if (!double.IsNaN(prev) && s - prev < SegmentTolerance) continue;
                prev = s;
                result.Add(new T3DVector(p1.X + s * dx, p1.Y + s * dy, z));
            }
            return result;
        }

        /// <summary>
        /// The vertices within searchDist of the segment p1-p2, each with its perpendicular distance
        /// from the line through them and whether its foot falls inside the segment.
        /// </summary>
        public void DistanceFromLineToVertex(T3DVector p1, T3DVector p2, double searchDist, out List<DistanceLineToVertexResultVal> results)
        {
            results = new List<DistanceLineToVertexResultVal>();
            if (p1 == null || p2 == null) return;
            T3DVector d = p2 - p1;
            double len2 = T3DVector.DotProduct(d, d);
            for (int i = 0; i < _Points.Count; i++)
            {
                T3DVector w = _Points[i] - p1;
                double t = len2 > 0 ? T3DVector.DotProduct(w, d) / len2 : 0;
                T3DVector foot = p1 + t * d;
                double perp = T3DVector.Distance3D(_Points[i], foot);
                double tc = Math.Max(0, Math.Min(1, t));
                double toSeg = T3DVector.Distance3D(_Points[i], p1 + tc * d);
                if (toSeg > searchDist) continue;
                results.Add(new DistanceLineToVertexResultVal
                {
                    VertexIndex = i,
                    PerpDist = perp,
                    DistAlongLine = t * Math.Sqrt(len2),
                    InsideSeg = t >= 0 && t <= 1
                });
            }
        }

        /// <summary>
        /// Sets v.Z to the surface's level above (v.X, v.Y); pos is the triangle tried first and,
        /// on return, the triangle found, so a walk over nearby places finds them quickly. False
        /// outside the surface, leaving v as it was.
        /// </summary>
        public bool CalcElevationSpecial(T3DVector v, ref int pos)
        {
            if (pos >= 0 && pos < _Triangles.Count && ElevationInTriangle(_Triangles[pos], v.X, v.Y, out double z))
            {
                v.Z = z;
                return true;
            }
            for (int i = 0; i < _Triangles.Count; i++)
            {
                if (ElevationInTriangle(_Triangles[i], v.X, v.Y, out z))
                {
                    pos = i;
                    v.Z = z;
                    return true;
                }
            }
            return false;
        }

        // The level of the triangle's plane at (x, y); false where (x, y) is outside it in plan.
        private bool ElevationInTriangle(DelTriangle t, double x, double y, out double z)
        {
            z = 0;
            T3DVector a = _Points[t.GetV(1)], b = _Points[t.GetV(2)], c = _Points[t.GetV(3)];
            double det = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
            if (Math.Abs(det) < 1e-12) return false;
            double l1 = ((b.Y - c.Y) * (x - c.X) + (c.X - b.X) * (y - c.Y)) / det;
            double l2 = ((c.Y - a.Y) * (x - c.X) + (a.X - c.X) * (y - c.Y)) / det;
            double l3 = 1 - l1 - l2;
            const double eps = -1e-9;
            if (l1 < eps || l2 < eps || l3 < eps) return false;
            z = l1 * a.Z + l2 * b.Z + l3 * c.Z;
            return true;
        }

        /// <summary>
        /// The outline of the surface: the points along its outer edges (those with no triangle
        /// beyond them) in order, anticlockwise in plan, starting at the lowest numbered one.
        /// </summary>
        public List<T3DVector> GetBoundaryPoints()
        {
            var next = new Dictionary<int, int>();
            foreach (DelTriangle t in _Triangles)
            {
                for (int k = 1; k <= 3; k++)
                {
                    if (t.GetE(k) != UNSETINDEX) continue;
                    next[t.GetV(k % 3 + 1)] = t.GetV((k + 1) % 3 + 1);
                }
            }
            var result = new List<T3DVector>();
            if (next.Count == 0) return result;
            int start = next.Keys.Min();
            int v = start;
            do
            {
                result.Add(new T3DVector(_Points[v]));
                if (!next.TryGetValue(v, out v)) break;
            } while (v != start && result.Count <= next.Count);
            return result;
        }

        public void DistanceFromLineToVertex(double searchDist, T3DVector p1, T3DVector p2, out List<DistanceLineToVertexResultVal> results)
        {
            DistanceFromLineToVertex(p1, p2, searchDist, out results);
        }
    }
}
