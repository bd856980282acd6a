using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// An incremental Delaunay triangulation of blast-hole points in plan, with each hole's Voronoi
    /// region limited beyond the pattern's outline: at most the back break along the hole's bearing
    /// and the side break across it past the outer holes. Four super points (-1..-4) at a rectangle
    /// well outside the points start it; triangle 0 is a blank, so a neighbour index of 0 means
    /// none. Edge i of a triangle runs from vertex i to vertex Inc3[i].
    /// </summary>
    public class DistanceVoronoi
    {
        private const double CoincidentTolerance = 1e-6;

        protected double _BackBreak = 1.0;
        protected double _SideBreak = 1.0;
        protected DelPointsArray _Pts = new DelPointsArray();
        protected List<DelTriangle> _Tri = new List<DelTriangle>();
        protected DelAdjacencyArray _TriRef = new DelAdjacencyArray();
        /// <summary>The direction (start and bearing) the last point was placed in an area along.</summary>
        protected PolarVector _PutPointInAreaVec = new PolarVector();
        private int _LastTri = 1;

        // Incremented 1-based edge/vertex slots: 1 -> 2 -> 3 -> 1.
        private static readonly int[] Next = { 0, 2, 3, 1 };

        public int NumPoints => _Pts.Count;

        public Tagged3DVector GetPt(int index) => _Pts.GetPt(index);

        #region Building

        /// <summary>Starts the triangulation with two triangles over a rectangle ten times the bound's size around it, at level z.</summary>
        protected void SetupSuperTriangles(T3DRectPrism bound, double z)
        {
            double size = Math.Max(Math.Max(bound.MaxX - bound.MinX, bound.MaxY - bound.MinY), 1.0);
            double cx = (bound.MinX + bound.MaxX) / 2, cy = (bound.MinY + bound.MaxY) / 2;
            double r = 10 * size;
            _Pts = new DelPointsArray();
            _Pts.AssignValuesX(new Tagged3DVector(cx - r, cy - r, z, DelPointID.Super), new Tagged3DVector(cx + r, cy - r, z, DelPointID.Super),
                               new Tagged3DVector(cx + r, cy + r, z, DelPointID.Super), new Tagged3DVector(cx - r, cy + r, z, DelPointID.Super));
            _Tri = new List<DelTriangle> { NewTri(-1, -1, -1) };
            DelTriangle t1 = NewTri(-1, -2, -3), t2 = NewTri(-1, -3, -4);
            t1.SetAllE(0, 0, 2);
            t2.SetAllE(1, 0, 0);
            _Tri.Add(t1);
            _Tri.Add(t2);
            _TriRef = new DelAdjacencyArray();
            _TriRef.SetAdj(1, -1); _TriRef.SetAdj(1, -2); _TriRef.SetAdj(1, -3); _TriRef.SetAdj(2, -4);
            _LastTri = 1;
        }

        private DelTriangle NewTri(int v1, int v2, int v3)
        {
            return new DelTriangle(v1, v2, v3) { PointOf = _Pts.GetPt };
        }

        /// <summary>
        /// Adds the point (Bowyer-Watson: the triangles whose circumcircle holds it make way for a
        /// fan from it). index is the point's index, or -1 where it lies on a point already in or
        /// outside the super rectangle and so is not kept.
        /// </summary>
        protected void InsertPoint(Tagged3DVector p, ref int index)
        {
            index = -1;
            int start = TriLocP(p, out int edgeRef, out DelTriangle _);
            if (start < 0 || edgeRef == 2) return;

            _Pts.Add(p);
            index = _Pts.Count - 1;

            var cavity = new HashSet<int> { start };
            var queue = new Queue<int>();
            queue.Enqueue(start);
            while (queue.Count > 0)
            {
                DelTriangle t = _Tri[queue.Dequeue()];
                for (int k = 1; k <= 3; k++)
                {
                    int n = t.GetE(k);
                    if (n <= 0 || cavity.Contains(n)) continue;
                    if (InCircumcircle(_Tri[n], p))
                    {
                        cavity.Add(n);
                        queue.Enqueue(n);
                    }
                }
            }

            // The cavity's outline: edges whose far side is not in it, with the triangle beyond.
            var edges = new List<(int a, int b, int outer)>();
            foreach (int ti in cavity)
            {
                DelTriangle t = _Tri[ti];
                for (int k = 1; k <= 3; k++)
                    if (!cavity.Contains(t.GetE(k)))
                        edges.Add((t.GetV(k), t.GetV(Next[k]), t.GetE(k)));
            }

            var slots = cavity.ToList();
            while (slots.Count < edges.Count)
            {
                _Tri.Add(NewTri(-1, -1, -1));
                slots.Add(_Tri.Count - 1);
            }
            var byStart = new Dictionary<int, int>();
            var byEnd = new Dictionary<int, int>();
            var oldSlots = new HashSet<int>(cavity);
            for (int i = 0; i < edges.Count; i++)
            {
                byStart[edges[i].a] = slots[i];
                byEnd[edges[i].b] = slots[i];
            }
            for (int i = 0; i < edges.Count; i++)
            {
                var (a, b, outer) = edges[i];
                int ti = slots[i];
                DelTriangle t = _Tri[ti];
                t.AssignValues(a, b, index, outer, byStart[b], byEnd[a], BaseTriangle.STATE_DEFAULT);
                t.PointOf = _Pts.GetPt;
                if (outer > 0)
                {
                    DelTriangle o = _Tri[outer];
                    for (int k = 1; k <= 3; k++)
                        if (o.GetV(k) == b && o.GetV(Next[k]) == a) o.SetE(k, ti);
                }
                _TriRef.SetAdj(ti, a);
                _TriRef.SetAdj(ti, b);
                _TriRef.SetAdj(ti, index);
            }
            _LastTri = slots[0];
        }

        private bool InCircumcircle(DelTriangle t, T3DVector p)
        {
            T3DVector a = t.GetP(1), b = t.GetP(2), c = t.GetP(3);
            double ax = a.X - p.X, ay = a.Y - p.Y, bx = b.X - p.X, by = b.Y - p.Y, cx = c.X - p.X, cy = c.Y - p.Y;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by)
                       - (bx * bx + by * by) * (ax * cy - cx * ay)
                       + (cx * cx + cy * cy) * (ax * by - bx * ay);
            return det > 0;
        }

        #endregion

        #region Location

        /// <summary>
        /// The triangle holding p in plan (t), walking from the last one found; edgeRef is 0 inside
        /// it, 1 on an edge, 2 on a vertex. -1 (t null) outside the super rectangle.
        /// </summary>
        protected int TriLocP(T3DVector p, out int edgeRef, out DelTriangle t)
        {
            edgeRef = 0;
            t = null;
            int cur = _LastTri > 0 && _LastTri < _Tri.Count ? _LastTri : 1;
            for (int steps = 0; steps <= _Tri.Count && cur > 0; steps++)
            {
                DelTriangle tri = _Tri[cur];
                int across = 0;
                for (int k = 1; k <= 3 && across == 0; k++)
                    if (Side(tri.GetP(k), tri.GetP(Next[k]), p) < -1e-12) across = tri.GetE(k);
                if (across == 0)
                {
                    if (Contains(tri, p, out edgeRef)) { t = tri; _LastTri = cur; return cur; }
                    break;
                }
                cur = across;
            }
            for (int i = 1; i < _Tri.Count; i++)
            {
                if (Contains(_Tri[i], p, out edgeRef))
                {
                    t = _Tri[i];
                    _LastTri = i;
                    return i;
                }
            }
            edgeRef = 0;
            return -1;
        }

        private static double Side(T3DVector a, T3DVector b, T3DVector p)
        {
            return (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
        }

        private bool Contains(DelTriangle t, T3DVector p, out int edgeRef)
        {
            edgeRef = 0;
            for (int k = 1; k <= 3; k++)
            {
                if (T3DVector.Distance2D(t.GetP(k), p) < CoincidentTolerance) { edgeRef = 2; return true; }
            }
            for (int k = 1; k <= 3; k++)
            {
                T3DVector a = t.GetP(k), b = t.GetP(Next[k]);
                double len = T3DVector.Distance2D(a, b);
                double s = Side(a, b, p);
                if (s < -CoincidentTolerance * len) return false;
                if (s <= CoincidentTolerance * len) edgeRef = 1;
            }
            return true;
        }

        /// <summary>The vertex of t nearest p in plan (a data point before a super point).</summary>
        protected int FindIndexOfNearest(T3DVector p, DelTriangle t)
        {
            int best = EVDelaunay.UNSETINDEX;
            double bestD = double.MaxValue;
            for (int k = 1; k <= 3; k++)
            {
                int v = t.GetV(k);
                double d = T3DVector.Distance2D(t.GetP(k), p) + (v < 0 ? 1e12 : 0);
                if (d < bestD) { bestD = d; best = v; }
            }
            return best;
        }

        protected static bool IsBlasthole(Tagged3DVector pt)
        {
            return pt != null && pt.FieldID == DelPointID.BLASTHOLE;
        }

        /// <summary>The hole bearings at t's corners blended by p's barycentric weights (radians, clockwise from north).</summary>
        protected double BarycentricBearing(DelTriangle t, T3DVector p)
        {
            double sx = 0, sy = 0;
            if (t.CalcBarycentricCoords(p, out double l1, out double l2, out double l3))
            {
                double[] w = { 0, l1, l2, l3 };
                for (int k = 1; k <= 3; k++)
                {
                    if (t.GetP(k) is BHMarkoutPoint bh && w[k] > 0)
                    {
                        sx += w[k] * Math.Sin(bh.Bearing);
                        sy += w[k] * Math.Cos(bh.Bearing);
                    }
                }
            }
            if (Math.Abs(sx) < 1e-12 && Math.Abs(sy) < 1e-12)
            {
                int v = FindIndexOfNearest(p, t);
                return _Pts.GetPt(v) is BHMarkoutPoint near ? near.Bearing : 0;
            }
            double bearing = Math.Atan2(sx, sy);
            return bearing < 0 ? bearing + 2 * Math.PI : bearing;
        }

        private int NearestBlasthole(T3DVector p, out double dist)
        {
            int best = EVDelaunay.UNSETINDEX;
            dist = double.MaxValue;
            for (int i = 0; i < _Pts.Count; i++)
            {
                Tagged3DVector q = _Pts.GetPt(i);
                if (!IsBlasthole(q)) continue;
                double d = T3DVector.Distance2D(q, p);
                if (d < dist) { dist = d; best = i; }
            }
            return best;
        }

        /// <summary>True where p is within the back or side break of its nearest hole.</summary>
        protected bool WithinOverBreak(T3DVector p)
        {
            return NearestBlasthole(p, out double d) >= 0 && d <= Math.Max(_BackBreak, _SideBreak);
        }

        /// <summary>True where p lies among the holes (in a triangle of data points) or within the overbreak of one.</summary>
        protected bool IsPointInsideBlastBounds(T3DVector p)
        {
            for (int i = 1; i < _Tri.Count; i++)
                if (_Tri[i].IsValid() && Contains(_Tri[i], p, out int _)) return true;
            return WithinOverBreak(p);
        }

        /// <summary>True where p lies ahead of the hole at pt along the placing direction.</summary>
        protected bool Rule1(T3DVector p, T3DVector pt)
        {
            T3DVector d = _PutPointInAreaVec.ToVector();
            return (p.X - pt.X) * d.X + (p.Y - pt.Y) * d.Y >= 0;
        }

        /// <summary>True where p is within the side break of the hole at pt.</summary>
        protected bool Rule2(T3DVector p, T3DVector pt)
        {
            return T3DVector.Distance2D(p, pt) <= _SideBreak;
        }

        /// <summary>The index of the nearest entry, -1 for none.</summary>
        protected int Nearest(List<VertDist> vd)
        {
            if (vd == null || vd.Count == 0) return EVDelaunay.UNSETINDEX;
            return vd.OrderBy(x => x.Dist).First().Index;
        }

        /// <summary>The hole whose region holds p: the nearest one, where p is within the blast's bounds; -1 else.</summary>
        public virtual int IndexOfClosest(T3DVector p)
        {
            if (!IsPointInsideBlastBounds(p)) return EVDelaunay.UNSETINDEX;
            return NearestBlasthole(p, out double _);
        }

        #endregion

        #region Regions

        /// <summary>The indices of the data points joined to point index by a triangle edge.</summary>
        private List<int> Neighbours(int index)
        {
            var result = new List<int>();
            for (int i = 1; i < _Tri.Count; i++)
            {
                DelTriangle t = _Tri[i];
                if (!t.IsVert(index)) continue;
                for (int k = 1; k <= 3; k++)
                {
                    int v = t.GetV(k);
                    if (v >= 0 && v != index && !result.Contains(v)) result.Add(v);
                }
            }
            return result;
        }

        /// <summary>
        /// The region of point index: its Voronoi cell (the circumcentres of the triangles round it,
        /// in order), which for a hole on the pattern's outline reaches at most the break past it:
        /// past each outline edge at the hole (an edge with a super point's triangle beyond it) and
        /// past the outermost hole along the hole's bearing either way (back break) and across it
        /// (side break). An interior hole keeps its whole cell.
        /// </summary>
        public List<T3DVector> GetRegion(int index)
        {
            Tagged3DVector p = _Pts.GetPt(index);
            if (p == null) return new List<T3DVector>();
            var cell = new List<T3DVector>();
            for (int i = 1; i < _Tri.Count; i++)
                if (_Tri[i].IsVert(index)) cell.Add(CircumCentre(_Tri[i]));
            cell = cell.OrderBy(c => Math.Atan2(c.Y - p.Y, c.X - p.X)).ToList();

            double bearing = p is BHMarkoutPoint bh ? bh.Bearing : 0;
            double dx = Math.Sin(bearing), dy = Math.Cos(bearing);
            // The break outwards along (nx, ny): the back break along the bearing, the side break across.
            Func<double, double, double> reach = (nx, ny) => _BackBreak * Math.Abs(nx * dx + ny * dy) + _SideBreak * Math.Abs(nx * dy - ny * dx);
            for (int i = 1; i < _Tri.Count; i++)
            {
                DelTriangle t = _Tri[i];
                if (!t.IsVert(index)) continue;
                int q = -1, s = 0;
                for (int k = 1; k <= 3; k++)
                {
                    int v = t.GetV(k);
                    if (v < 0) s = s == 0 ? v : 1;
                    else if (v != index) q = v;
                }
                if (q < 0 || s >= 0) continue;
                Tagged3DVector qp = _Pts.GetPt(q), sp = _Pts.GetPt(s);
                double len = T3DVector.Distance2D(p, qp), ex = (qp.X - p.X) / len, ey = (qp.Y - p.Y) / len;
                double sign = Side(p, qp, sp) > 0 ? 1 : -1;
                cell = ClipHalfPlane(cell, p, -ey * sign, ex * sign, reach(-ey * sign, ex * sign));
            }
            cell = ClipHalfPlane(cell, p, dx, dy, Farthest(p, dx, dy) + _BackBreak);
            cell = ClipHalfPlane(cell, p, -dx, -dy, Farthest(p, -dx, -dy) + _BackBreak);
            cell = ClipHalfPlane(cell, p, dy, -dx, Farthest(p, dy, -dx) + _SideBreak);
            cell = ClipHalfPlane(cell, p, -dy, dx, Farthest(p, -dy, dx) + _SideBreak);
            return cell;
        }

        // How far the outermost hole lies from p along (nx, ny).
        private double Farthest(T3DVector p, double nx, double ny)
        {
            double far = 0;
            for (int i = 0; i < _Pts.Count; i++)
                if (IsBlasthole(_Pts.GetPt(i)))
                    far = Math.Max(far, (_Pts.GetPt(i).X - p.X) * nx + (_Pts.GetPt(i).Y - p.Y) * ny);
            return far;
        }

        private static T3DVector CircumCentre(DelTriangle t)
        {
            T3DVector a = t.GetP(1), b = t.GetP(2), c = t.GetP(3);
            double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            if (Math.Abs(d) < 1e-12) return new T3DVector((a.X + b.X + c.X) / 3, (a.Y + b.Y + c.Y) / 3, a.Z);
            double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
            double x = (a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d;
            double y = (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d;
            return new T3DVector(x, y, a.Z);
        }

        // Keeps the part of the convex polygon where (q - p).(nx, ny) <= limit.
        private static List<T3DVector> ClipHalfPlane(List<T3DVector> poly, T3DVector p, double nx, double ny, double limit)
        {
            var result = new List<T3DVector>();
            for (int i = 0; i < poly.Count; i++)
            {
                T3DVector a = poly[i], b = poly[(i + 1) % poly.Count];
                double da = (a.X - p.X) * nx + (a.Y - p.Y) * ny - limit;
                double db = (b.X - p.X) * nx + (b.Y - p.Y) * ny - limit;
                if (da <= 0) result.Add(a);
                if ((da < 0 && db > 0) || (da > 0 && db < 0))
                {
                    double s = da / (da - db);
                    result.Add(new T3DVector(a.X + s * (b.X - a.X), a.Y + s * (b.Y - a.Y), a.Z + s * (b.Z - a.Z)));
                }
            }
            return result;
        }

        /// <summary>Works out the region of point index and puts its area, burden and spacing on the point.</summary>
        protected void CalcOneArea(int index)
        {
            if (!(_Pts.GetPt(index) is BHMarkoutPoint p)) return;
            List<T3DVector> region = GetRegion(index);
            double dx = Math.Sin(p.Bearing), dy = Math.Cos(p.Bearing);
            double minA = 0, maxA = 0, minC = 0, maxC = 0;
            foreach (T3DVector q in region)
            {
                double along = (q.X - p.X) * dx + (q.Y - p.Y) * dy;
                double across = (q.X - p.X) * dy - (q.Y - p.Y) * dx;
                minA = Math.Min(minA, along); maxA = Math.Max(maxA, along);
                minC = Math.Min(minC, across); maxC = Math.Max(maxC, across);
            }
            p.GetPolyArea = region.Count > 2 ? Math.Abs(EVGeometricAlgor.Get2DArea(region)) : 0;
            p.Burden = maxA - minA;
            p.Spacing = maxC - minC;
            p.ValidSolution = true;
        }

        /// <summary>
        /// The markout of hole index looking along direction (radians, clockwise from north): the
        /// distance along it to the nearest neighbouring hole ahead (foreBurden) and behind
        /// (backBurden), and across it to the nearest on the left and right; -1 where there is none.
        /// Also the nearest neighbouring hole and its distance. False for an index that is no hole.
        /// </summary>
        public bool GetMarkOut2(int index, double direction, out double foreBurden, out double backBurden, out double leftSpace,
            out double rightSpace, out double distToNearestHole, out int nearestHoleIndex)
        {
            foreBurden = backBurden = leftSpace = rightSpace = distToNearestHole = -1;
            nearestHoleIndex = EVDelaunay.UNSETINDEX;
            Tagged3DVector p = _Pts.GetPt(index);
            if (index < 0 || !IsBlasthole(p)) return false;

            double dx = Math.Sin(direction), dy = Math.Cos(direction);
            foreach (int n in Neighbours(index))
            {
                Tagged3DVector q = _Pts.GetPt(n);
                if (!IsBlasthole(q)) continue;
                double ahead = (q.X - p.X) * dx + (q.Y - p.Y) * dy;
                double left = -(q.X - p.X) * dy + (q.Y - p.Y) * dx;
                double dist = T3DVector.Distance2D(p, q);
                if (distToNearestHole < 0 || dist < distToNearestHole)
                {
                    distToNearestHole = dist;
                    nearestHoleIndex = n;
                }
                if (ahead > 0 && Math.Abs(left) <= ahead) foreBurden = Shorter(foreBurden, ahead);
                else if (ahead < 0 && Math.Abs(left) <= -ahead) backBurden = Shorter(backBurden, -ahead);
                else if (left > 0) leftSpace = Shorter(leftSpace, left);
                else if (left < 0) rightSpace = Shorter(rightSpace, -left);
            }
            return true;
        }

        private static double Shorter(double current, double value)
        {
            return current < 0 ? value : Math.Min(current, value);
        }

        #endregion
    }
}
