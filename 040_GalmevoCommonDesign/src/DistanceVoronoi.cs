using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary;

namespace Galmevo.CommonDesign
{
    /// <summary>A blast hole's point in a markout triangulation: the hole, its ID and bearing, and its zone (area, burden, spacing) once worked out.</summary>
    public class BHMarkoutPoint : Tagged3DVectorPayload
    {
        public BHMarkoutPoint(T3DVector p, DelPointID id, string holeID, double bearing, object hole)
            : base(p, hole)
        {
            FieldID = id;
            HoleID = holeID;
            Bearing = bearing;
        }

        public string HoleID { get; }

        /// <summary>Bearing of the hole in radians (x = sin, y = cos).</summary>
        public double Bearing { get; }

        /// <summary>True once the zone below has been worked out.</summary>
        public bool ValidSolution { get; set; }

        /// <summary>Plan area of the hole's zone.</summary>
        public double GetPolyArea { get; set; }

        /// <summary>Depth of the zone along the hole's bearing.</summary>
        public double Burden { get; set; }

        /// <summary>Width of the zone across the bearing (area / burden).</summary>
        public double Spacing { get; set; }

        /// <summary>Corners of the zone in plan.</summary>
        public List<T3DVector> Polygon { get; set; } = new List<T3DVector>();
    }

    /// <summary>A triangulation point index and its distance to a point asked about.</summary>
    public class VertDist
    {
        public VertDist(int index, double distance)
        {
            Index = index;
            Distance = distance;
        }

        public int Index { get; }

        public double Distance { get; }
    }

    /// <summary>A triangle of a DistanceVoronoi that reaches its corner points.</summary>
    public class DistanceTriangle : DelTriangle
    {
        private readonly DelPointsArray _Owner;

        public DistanceTriangle(DelPointsArray owner, int v1, int v2, int v3)
            : base(v1, v2, v3)
        {
            _Owner = owner;
        }

        /// <summary>Corner i (1..3).</summary>
        public Tagged3DVector GetP(int i) => _Owner.GetPt(GetV(i));
    }

    /// <summary>
    /// A Delaunay triangulation in plan of blast holes at one horizon, with each hole's zone of
    /// influence (its Voronoi cell, kept within the allowed back and side break) and the markout
    /// distances to its neighbours ahead, behind and to each side. Edge i of a triangle runs from
    /// corner i to corner i+1; its neighbour across that edge is GetE(i) (-1 none). The four super
    /// points have the indices -1..-4.
    /// </summary>
    public class DistanceVoronoi
    {
        private const double DuplicateTolerance = 0.001;

        protected double _BackBreak;
        protected double _SideBreak;
        protected DelPointsArray _Pts = new DelPointsArray();
        protected List<DelTriangle> _Tri = new List<DelTriangle>();
        protected DelAdjacencyArray _TriRef = new DelAdjacencyArray();
        protected PolarVector _PutPointInAreaVec = new PolarVector();
        private T3DRectPrism _Bound = new T3DRectPrism();

        public int NumPoints => _Pts.Count;

        public Tagged3DVector GetPt(int index) => _Pts.GetPt(index);

        /// <summary>Two triangles over a rectangle around the bound, grown by margin (and at least by the bound's size).</summary>
        protected void SetupSuperTriangles(T3DRectPrism bound, double margin)
        {
            _Bound = bound;
            double size = Math.Max(Math.Max(bound.Width, bound.Height), 1.0);
            double grow = Math.Max(margin, 10 * size);
            _Pts._SuperPt1.AssignValues(bound.MinX - grow, bound.MinY - grow, 0, DelPointID.Super);
            _Pts._SuperPt2.AssignValues(bound.MaxX + grow, bound.MinY - grow, 0, DelPointID.Super);
            _Pts._SuperPt3.AssignValues(bound.MaxX + grow, bound.MaxY + grow, 0, DelPointID.Super);
            _Pts._SuperPt4.AssignValues(bound.MinX - grow, bound.MaxY + grow, 0, DelPointID.Super);
            _Tri.Clear();
            _Tri.Add(new DistanceTriangle(_Pts, -1, -2, -3));
            _Tri.Add(new DistanceTriangle(_Pts, -1, -3, -4));
            LinkNeighbours();
        }

        /// <summary>Adds the point (Bowyer-Watson); index is its point index, or -1 when a point already stands there.</summary>
        protected void InsertPoint(Tagged3DVector p, ref int index)
        {
            for (int i = 0; i < _Pts.Count; i++)
            {
                Tagged3DVector q = _Pts.GetPt(i);
                if (Math.Abs(q.X - p.X) < DuplicateTolerance && Math.Abs(q.Y - p.Y) < DuplicateTolerance)
                {
                    index = -1;
                    return;
                }
            }
            _Pts.Add(p);
            index = _Pts.Count - 1;

            var bad = _Tri.Where(t => InCircumcircle(t, p)).ToList();
            var edges = new List<int[]>();
            foreach (DelTriangle t in bad)
            {
                for (int k = 1; k <= 3; k++)
                {
                    int a = t.GetV(k), b = t.GetV(k % 3 + 1);
                    int found = edges.FindIndex(e => (e[0] == b && e[1] == a) || (e[0] == a && e[1] == b));
                    if (found >= 0) edges.RemoveAt(found);
                    else edges.Add(new[] { a, b });
                }
            }
            foreach (DelTriangle t in bad) _Tri.Remove(t);
            foreach (int[] e in edges)
            {
                if (Cross(_Pts.GetPt(e[0]), _Pts.GetPt(e[1]), p) > 0)
                    _Tri.Add(new DistanceTriangle(_Pts, e[0], e[1], index));
                else
                    _Tri.Add(new DistanceTriangle(_Pts, e[1], e[0], index));
            }
            LinkNeighbours();
            for (int ti = 0; ti < _Tri.Count; ti++)
            {
                for (int k = 1; k <= 3; k++)
                {
                    int v = _Tri[ti].GetV(k);
                    if (v >= 0) _TriRef.SetAdj(ti, v);
                }
            }
            foreach (var bh in _Pts.DataPoints().OfType<BHMarkoutPoint>()) bh.ValidSolution = false;
        }

        private void LinkNeighbours()
        {
            var owner = new Dictionary<(int, int), int>();
            for (int ti = 0; ti < _Tri.Count; ti++)
            {
                for (int k = 1; k <= 3; k++)
                {
                    _Tri[ti].SetE(k, -1);
                    owner[(_Tri[ti].GetV(k), _Tri[ti].GetV(k % 3 + 1))] = ti;
                }
            }
            for (int ti = 0; ti < _Tri.Count; ti++)
            {
                for (int k = 1; k <= 3; k++)
                {
                    if (owner.TryGetValue((_Tri[ti].GetV(k % 3 + 1), _Tri[ti].GetV(k)), out int other))
                        _Tri[ti].SetE(k, other);
                }
            }
        }

        private static double Cross(T3DVector a, T3DVector b, T3DVector c)
            => (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);

        private bool InCircumcircle(DelTriangle t, T3DVector p)
        {
            T3DVector a = _Pts.GetPt(t.GetV(1)), b = _Pts.GetPt(t.GetV(2)), c = _Pts.GetPt(t.GetV(3));
            double ax = a.X - p.X, ay = a.Y - p.Y, bx = b.X - p.X, by = b.Y - p.Y, cx = c.X - p.X, cy = c.Y - p.Y;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by)
                       - (bx * bx + by * by) * (ax * cy - cx * ay)
                       + (cx * cx + cy * cy) * (ax * by - bx * ay);
            // Corners are anticlockwise, so a point inside gives a positive determinant.
            return det > 0;
        }

        /// <summary>
        /// The triangle holding p (its index, -1 if none), and where: edgeRef 0 inside, 1 on an
        /// edge, 2 on a corner.
        /// </summary>
        protected int TriLocP(T3DVector p, out int edgeRef, out DistanceTriangle t)
        {
            const double eps = 1e-9;
            for (int ti = 0; ti < _Tri.Count; ti++)
            {
                var tri = (DistanceTriangle)_Tri[ti];
                double c1 = Cross(tri.GetP(1), tri.GetP(2), p);
                double c2 = Cross(tri.GetP(2), tri.GetP(3), p);
                double c3 = Cross(tri.GetP(3), tri.GetP(1), p);
                if (c1 < -eps || c2 < -eps || c3 < -eps) continue;
                t = tri;
                edgeRef = 0;
                for (int k = 1; k <= 3; k++)
                {
                    if (Math.Abs(tri.GetP(k).X - p.X) < DuplicateTolerance && Math.Abs(tri.GetP(k).Y - p.Y) < DuplicateTolerance)
                        edgeRef = 2;
                }
                if (edgeRef == 0 && (Math.Abs(c1) <= eps || Math.Abs(c2) <= eps || Math.Abs(c3) <= eps))
                    edgeRef = 1;
                return ti;
            }
            edgeRef = 0;
            t = null;
            return -1;
        }

        /// <summary>The point index of t's corner nearest p in plan.</summary>
        protected int FindIndexOfNearest(T3DVector p, DistanceTriangle t)
        {
            int best = t.GetV(1);
            double bestDist = double.MaxValue;
            for (int k = 1; k <= 3; k++)
            {
                double d = EVGeometricAlgor.Distance2D(t.GetP(k), p);
                if (d < bestDist) { bestDist = d; best = t.GetV(k); }
            }
            return best;
        }

        /// <summary>The holes' bearing at p, blended from t's blast-hole corners by their barycentric weights.</summary>
        protected double BarycentricBearing(DistanceTriangle t, T3DVector p)
        {
            T3DVector a = t.GetP(1), b = t.GetP(2), c = t.GetP(3);
            double det = Cross(a, b, c);
            double[] w = det == 0
                ? new[] { 1.0 / 3, 1.0 / 3, 1.0 / 3 }
                : new[] { Cross(b, c, p) / det, Cross(c, a, p) / det, Cross(a, b, p) / det };
            double sx = 0, sy = 0;
            for (int k = 1; k <= 3; k++)
            {
                if (t.GetP(k) is BHMarkoutPoint bh)
                {
                    sx += w[k - 1] * Math.Sin(bh.Bearing);
                    sy += w[k - 1] * Math.Cos(bh.Bearing);
                }
            }
            return Math.Atan2(sx, sy);
        }

        protected static bool IsBlasthole(Tagged3DVector p) => p != null && p.FieldID == DelPointID.BLASTHOLE;

        /// <summary>Offset of p from the hole: along its bearing (ahead positive) and across it.</summary>
        private static void AlongAcross(T3DVector p, Tagged3DVector hole, out double along, out double across)
        {
            double bearing = hole is BHMarkoutPoint bh ? bh.Bearing : 0;
            double dx = p.X - hole.X, dy = p.Y - hole.Y;
            along = dx * Math.Sin(bearing) + dy * Math.Cos(bearing);
            across = dx * Math.Cos(bearing) - dy * Math.Sin(bearing);
        }

        /// <summary>Rule 1: p lies ahead of the hole (toward the free face it breaks to).</summary>
        protected bool Rule1(T3DVector p, Tagged3DVector hole)
        {
            AlongAcross(p, hole, out double along, out _);
            return along >= 0;
        }

        /// <summary>Rule 2: p lies behind the hole, no further back than the allowed back break.</summary>
        protected bool Rule2(T3DVector p, Tagged3DVector hole)
        {
            AlongAcross(p, hole, out double along, out _);
            return along < 0 && -along <= _BackBreak;
        }

        /// <summary>True when p is within the back break behind, or the side break beside, its nearest hole.</summary>
        protected bool WithinOverBreak(T3DVector p)
        {
            int nearest = NearestPointIndex(p);
            if (nearest < 0) return false;
            AlongAcross(p, _Pts.GetPt(nearest), out double along, out double across);
            return (along >= 0 || -along <= _BackBreak) && Math.Abs(across) <= _SideBreak + NeighbourHalfSpacing(nearest);
        }

        private double NeighbourHalfSpacing(int index)
        {
            double d = NearestNeighbourDistance(index, out _);
            return d < double.MaxValue ? d / 2 : 0;
        }

        /// <summary>True when p lies in the holes' plan bound grown by the larger break.</summary>
        protected bool IsPointInsideBlastBounds(T3DVector p)
        {
            if (_Pts.Count == 0) return false;
            double grow = Math.Max(_BackBreak, _SideBreak);
            var pts = _Pts.DataPoints().ToList();
            return p.X >= pts.Min(q => q.X) - grow && p.X <= pts.Max(q => q.X) + grow
                && p.Y >= pts.Min(q => q.Y) - grow && p.Y <= pts.Max(q => q.Y) + grow;
        }

        /// <summary>The index in the list with the smallest distance; -1 for an empty list.</summary>
        protected static int Nearest(List<VertDist> list)
        {
            if (list == null || list.Count == 0) return -1;
            return list.OrderBy(v => v.Distance).First().Index;
        }

        private int NearestPointIndex(T3DVector p)
        {
            int best = -1;
            double bestDist = double.MaxValue;
            for (int i = 0; i < _Pts.Count; i++)
            {
                double d = EVGeometricAlgor.Distance2D(_Pts.GetPt(i), p);
                if (d < bestDist) { bestDist = d; best = i; }
            }
            return best;
        }

        private double NearestNeighbourDistance(int index, out int nearest)
        {
            nearest = -1;
            double best = double.MaxValue;
            Tagged3DVector p = _Pts.GetPt(index);
            for (int i = 0; i < _Pts.Count; i++)
            {
                if (i == index) continue;
                double d = EVGeometricAlgor.Distance2D(_Pts.GetPt(i), p);
                if (d < best) { best = d; nearest = i; }
            }
            return best;
        }

        /// <summary>The point whose zone holds p: the nearest point in plan, -1 outside the bound.</summary>
        public virtual int IndexOfClosest(T3DVector p)
        {
            if (!IsPointInsideBlastBounds(p)) return -1;
            return NearestPointIndex(p);
        }

        /// <summary>
        /// Works out the zone of point index: its Voronoi cell, kept within the back break behind
        /// and the side break beside the hole where no neighbour bounds it; its area, its depth along
        /// the bearing (burden) and area / burden (spacing).
        /// </summary>
        protected void CalcOneArea(int index)
        {
            var bh = _Pts.GetPt(index) as BHMarkoutPoint;
            if (bh == null) return;
            double nn = NearestNeighbourDistance(index, out _);
            double reach = nn < double.MaxValue ? nn : 0;
            double sin = Math.Sin(bh.Bearing), cos = Math.Cos(bh.Bearing);
            // A box around the hole, oriented to its bearing: ahead and behind by the neighbour
            // distance plus the back break, to each side by the neighbour distance plus the side break.
            double ahead = reach + _BackBreak, side = reach + _SideBreak;
            var poly = new List<T3DVector>();
            foreach (var (u, w) in new[] { (-ahead, -side), (ahead, -side), (ahead, side), (-ahead, side) })
                poly.Add(new T3DVector(bh.X + u * sin + w * cos, bh.Y + u * cos - w * sin, bh.Z));
            if (poly.Count > 0 && Cross(poly[0], poly[1], poly[2]) < 0) poly.Reverse();
            // Each other point cuts the cell along the bisector between it and the hole.
            for (int i = 0; i < _Pts.Count && poly.Count > 0; i++)
            {
                if (i == index) continue;
                poly = ClipToNearer(poly, bh, _Pts.GetPt(i));
            }
            bh.Polygon = poly;
            double area = 0;
            for (int i = 0; i < poly.Count; i++)
            {
                T3DVector a = poly[i], b = poly[(i + 1) % poly.Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            bh.GetPolyArea = Math.Abs(area) / 2;
            double minAlong = 0, maxAlong = 0;
            foreach (var q in poly)
            {
                AlongAcross(q, bh, out double along, out _);
                minAlong = Math.Min(minAlong, along);
                maxAlong = Math.Max(maxAlong, along);
            }
            bh.Burden = maxAlong - minAlong;
            bh.Spacing = bh.Burden > 0 ? bh.GetPolyArea / bh.Burden : 0;
            bh.ValidSolution = true;
        }

        // Keeps the part of the polygon nearer to a than to b (Sutherland-Hodgman on the bisector).
        private static List<T3DVector> ClipToNearer(List<T3DVector> poly, T3DVector a, T3DVector b)
        {
            double nx = b.X - a.X, ny = b.Y - a.Y;
            double c = (b.X * b.X + b.Y * b.Y - a.X * a.X - a.Y * a.Y) / 2;
            Func<T3DVector, double> side = q => q.X * nx + q.Y * ny - c;   // <= 0 nearer to a
            var result = new List<T3DVector>();
            for (int i = 0; i < poly.Count; i++)
            {
                T3DVector p = poly[i], q = poly[(i + 1) % poly.Count];
                double sp = side(p), sq = side(q);
                if (sp <= 0) result.Add(p);
                if ((sp < 0 && sq > 0) || (sp > 0 && sq < 0))
                {
                    double t = sp / (sp - sq);
                    result.Add(new T3DVector(p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y), p.Z + t * (q.Z - p.Z)));
                }
            }
            return result;
        }

        /// <summary>
        /// Markout of point index facing direction (radians): the distance along the direction to
        /// the nearest hole ahead (fore burden) and behind (back burden), across it to the nearest
        /// hole on the left and right (spacings), each -1 where no hole lies within 45 degrees of
        /// that way; and the nearest hole and its distance. False when the point has no neighbour.
        /// </summary>
        public bool GetMarkOut2(int index, double direction, out double foreBurden, out double backBurden, out double leftSpace, out double rightSpace, out double distToNearestHole, out int nearestHoleIndex)
        {
            foreBurden = backBurden = leftSpace = rightSpace = -1;
            distToNearestHole = NearestNeighbourDistance(index, out nearestHoleIndex);
            if (nearestHoleIndex < 0)
            {
                distToNearestHole = -1;
                return false;
            }
            Tagged3DVector p = _Pts.GetPt(index);
            double sin = Math.Sin(direction), cos = Math.Cos(direction);
            for (int i = 0; i < _Pts.Count; i++)
            {
                if (i == index) continue;
                Tagged3DVector q = _Pts.GetPt(i);
                double dx = q.X - p.X, dy = q.Y - p.Y;
                double along = dx * sin + dy * cos;
                double across = dx * cos - dy * sin;
                if (Math.Abs(along) >= Math.Abs(across))
                {
                    if (along > 0 && (foreBurden < 0 || along < foreBurden)) foreBurden = along;
                    if (along < 0 && (backBurden < 0 || -along < backBurden)) backBurden = -along;
                }
                else
                {
                    if (across < 0 && (leftSpace < 0 || -across < leftSpace)) leftSpace = -across;
                    if (across > 0 && (rightSpace < 0 || across < rightSpace)) rightSpace = across;
                }
            }
            return true;
        }
    }
}
