using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A Delaunay surface made in a turned frame, for faces that are steep or hang over (a face
    /// seen from a hole, a tunnel face seen along the tunnel). The points are kept in the frame
    /// of a viewer (Transformer takes world points into it): triangulated in the viewer's X and Y,
    /// with Z towards the viewer. World points come back through the inverse.
    /// </summary>
    public class EVRotatedDelaunay : EVDelaunay
    {
        // Points closer than this in the viewer's plane count as one where duplicates are dropped.
        private const double DefaultTolerance = 0.001;

        private readonly T3DTransform _Transformer;

        private EVRotatedDelaunay(T3DTransform transformer, IEnumerable<Tagged3DVector> localPoints)
            : base(localPoints, false)
        {
            _Transformer = transformer;
        }

        /// <summary>The surface seen by a viewer at eye looking at target with up upwards.</summary>
        public EVRotatedDelaunay(IEnumerable<T3DVector> points, T3DVector eye, T3DVector target, T3DVector up, bool dropDuplicates)
            : this(new T3DTransform(eye, target, up, true), points, dropDuplicates ? DefaultTolerance : 0)
        {
        }

        /// <summary>As above with up given as a direction.</summary>
        public EVRotatedDelaunay(IEnumerable<T3DVector> points, T3DVector eye, T3DVector target, PolarVector up, bool dropDuplicates)
            : this(points, eye, target, up.ToVector(), dropDuplicates)
        {
        }

        /// <summary>
        /// The surface seen square to the plane that fits the points best (from above where the
        /// plane is not vertical); points within tolerance of one kept before are left out.
        /// </summary>
        public EVRotatedDelaunay(IEnumerable<T3DVector> points, double tolerance)
            : this(FitTransform(points), points, tolerance)
        {
        }

        /// <summary>The world points triangulated in the frame transformer takes them into.</summary>
        public EVRotatedDelaunay(T3DTransform transformer, IEnumerable<T3DVector> points)
            : this(transformer, points, 0)
        {
        }

        /// <summary>As above; points within tolerance of one kept before are left out (none with 0).</summary>
        public EVRotatedDelaunay(T3DTransform transformer, IEnumerable<T3DVector> points, double tolerance)
            : this(transformer, ToLocal(transformer, points, tolerance))
        {
        }

        /// <summary>
        /// The surface seen from eye looking at target; triangles whose centre lies outside
        /// boundary or inside hole (both world polygons, seen the same way; null for none) are
        /// left out. With dropDuplicates, points within tolerance of one kept before are left out.
        /// </summary>
        public EVRotatedDelaunay(IEnumerable<T3DVector> points, List<T3DVector> boundary, List<T3DVector> hole, double tolerance,
            T3DVector eye, T3DVector target, T3DVector up, bool dropDuplicates)
            : this(new T3DTransform(eye, target, up, true), points, dropDuplicates ? tolerance : 0)
        {
            if (boundary != null || hole != null)
            {
                List<T3DVector> outer = boundary?.Select(p => _Transformer.Transform(p)).ToList();
                List<T3DVector> inner = hole?.Select(p => _Transformer.Transform(p)).ToList();
                Triangles.RemoveAll(t =>
                {
                    T3DVector a = GetPt(t.GetV(1)), b = GetPt(t.GetV(2)), c = GetPt(t.GetV(3));
                    double x = (a.X + b.X + c.X) / 3, y = (a.Y + b.Y + c.Y) / 3;
                    return (outer != null && !InPolygon(outer, x, y)) || (inner != null && InPolygon(inner, x, y));
                });
                LinkNeighbours();
            }
        }

        /// <summary>Takes world points into the surface's frame (Transform) and back (Invert).</summary>
        public T3DTransform Transformer => _Transformer;

        public override T3DVector GetWorldPoint(int index) => _Transformer.Invert(GetPt(index));

        public override IEnumerable<Tagged3DVector> WorldPoints()
        {
            for (int i = 0; i < NumPoints; i++)
            {
                var p = (Tagged3DVector)GetPt(i).Clone();
                _Transformer.ApplyInversion(p);
                yield return p;
            }
        }

        /// <summary>
        /// The section under the line p1-p2 as the viewer sees it: world ends taken into the
        /// surface's frame, the points found given back in the world.
        /// </summary>
        public override int CreateProfileSegmentNew(T3DVector p1, T3DVector p2, out List<T3DVector> points)
        {
            int result = base.CreateProfileSegmentNew(_Transformer.Transform(p1), _Transformer.Transform(p2), out points);
            points = points.Select(p => _Transformer.Invert(p)).ToList();
            return result;
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            foreach (Tagged3DVector p in WorldPoints()) rect.Include(p);
        }

        public override object Clone()
        {
            var copy = new EVRotatedDelaunay(_Transformer, Enumerable.Empty<Tagged3DVector>());
            CopyTo(copy);
            return copy;
        }

        private static List<Tagged3DVector> ToLocal(T3DTransform transformer, IEnumerable<T3DVector> points, double tolerance)
        {
            var local = new List<Tagged3DVector>();
            foreach (T3DVector p in points)
            {
                if (p == null) continue;
                var q = p is Tagged3DVector tp ? (Tagged3DVector)tp.Clone() : new Tagged3DVector(p, DelPointID.Original);
                transformer.ApplyTransform(q);
                if (tolerance > 0 && local.Any(o => Math.Abs(o.X - q.X) < tolerance && Math.Abs(o.Y - q.Y) < tolerance))
                    continue;
                local.Add(q);
            }
            return local;
        }

        // Seen from above the fitted plane, along its normal.
        private static T3DTransform FitTransform(IEnumerable<T3DVector> points)
        {
            EVGeometricAlgor.OrthogonalPlaneFit(points.Where(p => p != null).ToList(), out T3DVector normal, out T3DVector centre);
            T3DVector eye = centre + normal;
            return new T3DTransform(eye, centre, T3DTransform.CreateUpVector(centre, eye), true);
        }

        private static bool InPolygon(List<T3DVector> poly, double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                if ((poly[i].Y > y) != (poly[j].Y > y) &&
                    x < (poly[j].X - poly[i].X) * (y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X)
                    inside = !inside;
            }
            return inside;
        }
    }
}
