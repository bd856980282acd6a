using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>A triangle of an EVIETimingDelaunay: corners v[1..3] into its Vertices (v[0] unused).</summary>
    public class EVIEBaseDelTriangle
    {
        public int[] v = new int[4];
    }

    /// <summary>
    /// A triangle with the plane of the values over it: value = a*x + b*y + c; slope is the
    /// steepest change of value per metre. Valid is false where the corners lie on one line.
    /// </summary>
    public class EVIETimingDelTriangle : EVIEBaseDelTriangle
    {
        public double a;
        public double b;
        public double c;
        public double slope;
        public bool Valid;
    }

    /// <summary>
    /// A triangulation in plan of points carrying values (firing times): the timing gradient of
    /// each triangle (first movement, burden relief) and contours of equal value.
    /// </summary>
    public class EVIETimingDelaunay
    {
        private readonly List<T3DScalarValue> _Vertices = new List<T3DScalarValue>();
        private readonly List<EVIEBaseDelTriangle> _Triangles = new List<EVIEBaseDelTriangle>();
        private double _MinX, _MinY, _MaxX, _MaxY;
        private bool _HasRange;

        public List<T3DScalarValue> Vertices => _Vertices;

        public List<EVIEBaseDelTriangle> Triangles => _Triangles;

        /// <summary>The values of the points, lowest first.</summary>
        public double[] Zvalues { get; private set; } = new double[0];

        public double MinSlope { get; private set; }

        public double MaxSlope { get; private set; }

        /// <summary>The plan area the data lies in, grown by margin; triangles outside it are not internal.</summary>
        public void SetDataRange(double minX, double minY, double maxX, double maxY, double margin)
        {
            _MinX = minX - margin; _MinY = minY - margin;
            _MaxX = maxX + margin; _MaxY = maxY + margin;
            _HasRange = true;
        }

        /// <summary>Triangulates the points (replacing any before) and works out each triangle's gradient.</summary>
        public void AddPoints(IEnumerable<T3DScalarValue> points)
        {
            _Vertices.Clear();
            _Triangles.Clear();
            _Vertices.AddRange(points.Where(p => p != null));
            Zvalues = _Vertices.Select(p => p.Value).OrderBy(z => z).ToArray();
            MinSlope = 0;
            MaxSlope = 0;
            if (_Vertices.Count < 3) return;

            var del = new EVDelaunay(_Vertices.Select(p => new T3DVector(p.X, p.Y, p.Value)));
            bool first = true;
            foreach (DelTriangle dt in del.Triangles)
            {
                var t = new EVIETimingDelTriangle();
                for (int k = 1; k <= 3; k++) t.v[k] = dt.GetV(k);
                T3DScalarValue p1 = _Vertices[t.v[1]], p2 = _Vertices[t.v[2]], p3 = _Vertices[t.v[3]];
                double det = (p2.X - p1.X) * (p3.Y - p1.Y) - (p3.X - p1.X) * (p2.Y - p1.Y);
                if (Math.Abs(det) > 1e-9)
                {
                    double d2 = p2.Value - p1.Value, d3 = p3.Value - p1.Value;
                    t.a = (d2 * (p3.Y - p1.Y) - d3 * (p2.Y - p1.Y)) / det;
                    t.b = ((p2.X - p1.X) * d3 - (p3.X - p1.X) * d2) / det;
                    t.c = p1.Value - t.a * p1.X - t.b * p1.Y;
                    t.slope = Math.Sqrt(t.a * t.a + t.b * t.b);
                    t.Valid = true;
                    if (first || t.slope < MinSlope) MinSlope = t.slope;
                    if (first || t.slope > MaxSlope) MaxSlope = t.slope;
                    first = false;
                }
                _Triangles.Add(t);
            }
        }

        /// <summary>True when the triangle's centre lies in the data range (anywhere when none is set).</summary>
        public bool IsInternal(EVIEBaseDelTriangle tri)
        {
            if (!_HasRange) return true;
            T3DVector m = TriMidPt(tri);
            return m.X >= _MinX && m.X <= _MaxX && m.Y >= _MinY && m.Y <= _MaxY;
        }

        /// <summary>The centre of the triangle's corners.</summary>
        public T3DVector TriMidPt(EVIEBaseDelTriangle tri)
        {
            T3DScalarValue p1 = _Vertices[tri.v[1]], p2 = _Vertices[tri.v[2]], p3 = _Vertices[tri.v[3]];
            return new T3DVector((p1.X + p2.X + p3.X) / 3, (p1.Y + p2.Y + p3.Y) / 3, (p1.Z + p2.Z + p3.Z) / 3);
        }

        /// <summary>
        /// The lines where the value equals level, as polylines joined end to end (ends within
        /// tolerance count as one); added to lines.
        /// </summary>
        public void CalcZContour(double level, double tolerance, List<EVPolyline> lines)
        {
            var segs = new List<T3DVector[]>();
            foreach (EVIEBaseDelTriangle tri in _Triangles)
            {
                var cut = new List<T3DVector>();
                for (int k = 1; k <= 3; k++)
                {
                    T3DScalarValue p = _Vertices[tri.v[k]], q = _Vertices[tri.v[k % 3 + 1]];
                    if ((p.Value < level) == (q.Value < level)) continue;
                    double f = (level - p.Value) / (q.Value - p.Value);
                    cut.Add(new T3DVector(p.X + f * (q.X - p.X), p.Y + f * (q.Y - p.Y), p.Z + f * (q.Z - p.Z)));
                }
                if (cut.Count == 2) segs.Add(cut.ToArray());
            }
            Func<T3DVector, T3DVector, bool> same = (p, q) => Math.Abs(p.X - q.X) <= tolerance && Math.Abs(p.Y - q.Y) <= tolerance;
            while (segs.Count > 0)
            {
                var pts = new List<T3DVector>(segs[0]);
                segs.RemoveAt(0);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    for (int i = 0; i < segs.Count; i++)
                    {
                        T3DVector[] s = segs[i];
                        if (same(s[0], pts[pts.Count - 1])) pts.Add(s[1]);
                        else if (same(s[1], pts[pts.Count - 1])) pts.Add(s[0]);
                        else if (same(s[0], pts[0])) pts.Insert(0, s[1]);
                        else if (same(s[1], pts[0])) pts.Insert(0, s[0]);
                        else continue;
                        segs.RemoveAt(i);
                        grown = true;
                        break;
                    }
                }
                lines.Add(new EVPolyline(false, pts));
            }
        }
    }
}
