/*
 * Drawable items for hidden-line work: lines, triangular faces and hulls made of triangles. Each
 * keeps a colour, a tag and its original geometry, plus a transformed copy once Transform is
 * called. LinePolygonIntersectionClipper projects transformed hulls to 2D convex hulls, unions
 * them into one zone, and tests or clips segments against it. LineTriangleIntersection2D
 * classifies a segment against a triangle in the XY plane from the signs of cross products. The
 * transformed members stay unset until Transform runs, so Transform must come before the Trans*
 * properties, the clipper or the 2D tests.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galmevo.EVLibrary.Clipper;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// Base for items that a T3DTransform maps into view space; Tag also serves as the string form.
    /// </summary>
    public abstract class HiddenDrawable
    {
        protected readonly Color _Color;
        protected string _Tag;

        public abstract void Transform(T3DTransform transform);

        public HiddenDrawable(Color color, string tag)
        {
            _Color = color;
            _Tag = tag;
        }

        public Color Color => _Color;

        public string Tag => _Tag;

        public override string ToString()
        {
            return _Tag;
        }
    }

    public class HiddenDrawableLine : HiddenDrawable
    {
        private readonly T3DVector _Start;
        private readonly T3DVector _End;
        private readonly float _PenWidth = 1.0f;
        /// <summary>
        /// Set by Transform and null before it; ToString relies on that null to fall back to the
        /// original start.
        /// </summary>
        private T3DVector _TransStart;
        private T3DVector _TransEnd;
        private T3DVector _TransMidPt;

        public HiddenDrawableLine(Color color, string tag, float penWidth, T3DVector start, T3DVector end)
            : base(color, tag)
        {
            _PenWidth = penWidth;
            _Start = start;
            _End = end;
        }

        public float PenWidth => _PenWidth;

        public T3DVector Start => _Start;

        public T3DVector End => _End;

        public T3DVector TransStart => _TransStart;

        public T3DVector TransEnd => _TransEnd;

        public T3DVector TransMidPt => _TransMidPt;

        /// <summary>
        /// Each call creates a new Pen, which belongs to the caller.
        /// </summary>
        public Pen GetPen()
        {
            return new Pen(_Color, _PenWidth);
        }

        public override void Transform(T3DTransform transform)
        {
            _TransStart = transform.Transform(_Start);
            _TransEnd = transform.Transform(_End);
            // Midpoint of the transformed ends, taken after transforming rather than by
            // transforming the original midpoint.
            _TransMidPt = T3DVector.FindIntermediate(this._TransStart, this._TransEnd, 0.5);
        }

        public override string ToString()
        {
            if (this._TransStart != null)
            {
                return string.Format("Line: {0:f2}, {1:f2}, {2:f2}, {3}", this._TransStart.X, this._TransStart.Y, this._TransStart.Z, _Tag);
            }
            else
            {
                return string.Format("Line: {0:f2}, {1:f2}, {2:f2}, {3}", this._Start.X, this._Start.Y, this._Start.Z, _Tag);
            }
        }
    }

    public class HiddenDrawableFace : HiddenDrawable
    {
        private readonly SimpleTriangle _Tri;
        /// <summary>
        /// Null until Transform runs; TransMidPt, TransNormal, TransVertices, TransTri and
        /// IsPointWithin2D all read it.
        /// </summary>
        private SimpleTriangle _TransTri;

        public HiddenDrawableFace(Color color, string tag, T3DVector v1, T3DVector v2, T3DVector v3)
            : base(color, tag)
        {
            this._Tri = new SimpleTriangle(v1, v2, v3);
        }

        public HiddenDrawableFace(Color color, string tag, SimpleTriangle tri)
            : base(color, tag)
        {
            this._Tri = tri;
        }

        public T3DVector TransMidPt => _TransTri.MidPoint;

        public T3DVector Normal => _Tri.Normal;

        public T3DVector TransNormal => _TransTri.Normal;

        public IEnumerable<T3DVector> Vertices => _Tri.Vertices();

        public IEnumerable<T3DVector> TransVertices => _TransTri.Vertices();

        public SimpleTriangle TransTri => _TransTri;

        /// <summary>
        /// Each call creates a new SolidBrush, which belongs to the caller.
        /// </summary>
        public Brush GetBrush()
        {
            return new SolidBrush(_Color);
        }

        /// <summary>
        /// Uses the original triangle, unlike IsPointWithin2D, which uses the transformed one.
        /// </summary>
        public bool IsPointVisible(T3DVector eyeDirection, T3DVector p)
        {
            return _Tri.IsPointVisible(eyeDirection, p);
        }

        public bool IsPointWithin2D(T3DVector p)
        {
            return _TransTri.IsWithin2D(p);
        }

        public override void Transform(T3DTransform transform)
        {
            this._TransTri = new SimpleTriangle(transform.Transform(_Tri.p1), transform.Transform(_Tri.p2), transform.Transform(_Tri.p3));
        }

        public override string ToString()
        {
            return "Face " + _Tag;
        }
    }

    public class HiddenDrawableHull : HiddenDrawable
    {
        private readonly List<SimpleTriangle> _Faces;
        private List<SimpleTriangle> _TransFaces;

        public HiddenDrawableHull(Color color, string tag, List<SimpleTriangle> faces)
            : base(color, tag)
        {
            this._Faces = faces;
        }

        public Brush GetBrush()
        {
            return new SolidBrush(_Color);
        }

        /// <summary>
        /// Flattens every transformed face's vertices and repeats shared ones; repeats do not
        /// change a convex hull built from them.
        /// </summary>
        public List<T3DVector> TransVertices => _TransFaces.SelectMany(x => x.Vertices()).ToList();

        public override void Transform(T3DTransform transform)
        {
            this._TransFaces = _Faces.Select(x => new SimpleTriangle(transform.Transform(x.p1), transform.Transform(x.p2), transform.Transform(x.p3))).ToList();
        }

        public override string ToString()
        {
            return "Hull " + _Tag;
        }
    }

    /// <summary>
    /// The zone is the union of each hull's 2D convex hull, built once in the constructor from
    /// hulls that are already transformed.
    /// </summary>
    internal class LinePolygonIntersectionClipper
    {
        private readonly List<EVPolyline> _Zone;

        public LinePolygonIntersectionClipper(IEnumerable<HiddenDrawableHull> hulls)
        {
            var projections = new List<EVPolyline>();
            foreach (var hull in hulls)
            {
                projections.Add(EV2DConvexHull.Get2DConvexHull(hull.TransVertices));
            }
            _Zone = ClipperInterface.UnionMany(projections).Select(x => new EVPolyline(true, x)).ToList();
        }

        public bool LineSegmentIntersects(T3DVector p1, T3DVector p2)
        {
            return ClipperInterface.DoesIntersectPolygonsPolyline(_Zone, p1, p2);
        }

        /// <summary>
        /// Pieces of the segment that lie inside the zone.
        /// </summary>
        public List<EVPolyline> LineSegmentIntersection(T3DVector p1, T3DVector p2)
        {
            return ClipperInterface.IntersectPolygonsPolyline(_Zone, p1, p2);
        }

        /// <summary>
        /// Pieces of the segment that lie outside the zone.
        /// </summary>
        public List<EVPolyline> DifferenceLineSegment(T3DVector p1, T3DVector p2)
        {
            return ClipperInterface.DifferencePolygonsPolyline(_Zone, p1, p2);
        }
    }

    /**====================================================
     *  Triangle/Line Intersection (2D)
     * ===================================================**/
    internal static class LineTriangleIntersection2D
    {
        public enum LineTriIntersectionResult
        {
            NOT_INTERSECTING,
            OVERLAPPING,
            INTERSECTING,
            TOUCHING
        }

        /// <summary>
        /// Product of the cross products of p and q against line a–b: positive when both lie on the
        /// same side, negative on opposite sides, zero when either lies on the line. With a =
        /// (0,0), b = (1,0), p = (0,1) and q = (0,−1), it is 1 × −1 = −1.
        /// </summary>
        private static double Side(T3DVector p, T3DVector q, T3DVector a, T3DVector b)
        {
            var cp1 = (b.X - a.X) * (p.Y - a.Y) - (p.X - a.X) * (b.Y - a.Y);
            var cp2 = (b.X - a.X) * (q.Y - a.Y) - (q.X - a.X) * (b.Y - a.Y);
            return cp1 * cp2;
        }

        public static LineTriIntersectionResult Intersecting(T3DVector p0, T3DVector p1, SimpleTriangle tri)
        {
            return Intersecting(p0, p1, tri.p1, tri.p2, tri.p3);
        }

        /// <summary>
        /// Each sideN pair compares an end of the segment with the vertex opposite one triangle
        /// edge. side4 compares pairs of triangle vertices against the segment's line.
        /// </summary>
        private static LineTriIntersectionResult Intersecting(T3DVector p0, T3DVector p1, T3DVector t0, T3DVector t1, T3DVector t2)
        {
            var side1_p0 = Side(p0, t2, t0, t1);
            var side1_p1 = Side(p1, t2, t0, t1);
            var side2_p0 = Side(p0, t0, t1, t2);
            var side2_p1 = Side(p1, t0, t1, t2);
            var side3_p0 = Side(p0, t1, t2, t0);
            var side3_p1 = Side(p1, t1, t2, t0);

            // find line's side against triangle's sides
            var side4_t0 = Side(t0, t1, p0, p1);
            var side4_t1 = Side(t1, t2, p0, p1);

            // check not intersecting cases
            if (side1_p0 < 0 && side1_p1 < 0)
                return LineTriIntersectionResult.NOT_INTERSECTING;

            if (side2_p0 < 0 && side2_p1 < 0)
                return LineTriIntersectionResult.NOT_INTERSECTING;

            if (side3_p0 < 0 && side3_p1 < 0)
                return LineTriIntersectionResult.NOT_INTERSECTING;

            // t0, t1 and t1, t2 both share a side of the segment's line, so all three vertices lie
            // strictly on one side of it.
            if (side4_t0 > 0 && side4_t1 > 0)
                return LineTriIntersectionResult.NOT_INTERSECTING;

            // check overlapping and touching cases
            if (side1_p0 == 0 && side1_p1 == 0)
                return LineTriIntersectionResult.OVERLAPPING;

            // Both ends lie on the line through an edge.
            if (side2_p0 == 0 && side2_p1 == 0)
                return LineTriIntersectionResult.OVERLAPPING;

            if (side3_p0 == 0 && side3_p1 == 0)
                return LineTriIntersectionResult.OVERLAPPING;

            // Here at least one end lies exactly on an edge's line and the other is on it or
            // outside, so the segment meets the triangle only along that line.
            if (side1_p0 <= 0 && side1_p1 <= 0)
                return LineTriIntersectionResult.TOUCHING;

            if (side2_p0 <= 0 && side2_p1 <= 0)
                return LineTriIntersectionResult.TOUCHING;

            if (side3_p0 <= 0 && side3_p1 <= 0)
                return LineTriIntersectionResult.TOUCHING;

            // Every vertex is on one side of the segment's line or on it.
            if (side4_t0 >= 0 && side4_t1 >= 0)
                return LineTriIntersectionResult.TOUCHING;

            // the line segment is completely inside the triangle
            if (side1_p0 > 0 && side1_p1 > 0 &&
                side2_p0 > 0 && side2_p1 > 0 &&
                side3_p0 > 0 && side3_p1 > 0)
                return LineTriIntersectionResult.NOT_INTERSECTING;

            // Every remaining case counts as a crossing.
            return LineTriIntersectionResult.INTERSECTING;
        }
    }
}
