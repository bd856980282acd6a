using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace Galmevo.EVLibrary.Clipper
{
    /// <summary>
    /// Polygon offset, clipping and union of T3DVector outlines through Clipper2. Clipper works in
    /// the XY plane: Z is dropped on input and every result point has Z = 0, but the pieces of a
    /// clipped polyline, which take the line's heights.
    /// </summary>
    public static class ClipperInterface
    {
        // Decimal places kept by Clipper2's integer coordinates (0.1 mm).
        private const int Precision = 4;

        private static PathD ToPath(IEnumerable<T3DVector> points)
        {
            return new PathD(points.Select(p => new PointD(p.X, p.Y)));
        }

        private static PathsD ToPaths(IEnumerable<IEnumerable<T3DVector>> polys)
        {
            var paths = new PathsD();
            foreach (var poly in polys)
                paths.Add(ToPath(poly));
            return paths;
        }

        private static List<T3DVector> FromPath(PathD path)
        {
            return path.Select(p => new T3DVector(p.x, p.y, 0)).ToList();
        }

        private static List<List<T3DVector>> FromPaths(PathsD paths)
        {
            return paths.Where(p => p.Count > 0).Select(FromPath).ToList();
        }

        /// <summary>
        /// Grows (delta &gt; 0) or shrinks (delta &lt; 0) a polygon, or outlines an open polyline
        /// at delta on both sides; round gives rounded corners, else mitred ones.
        /// </summary>
        public static List<List<T3DVector>> Offset(List<T3DVector> points, bool closed, double delta, bool round)
        {
            return Offset(new List<List<T3DVector>> { points }, closed, delta, round);
        }

        public static List<List<T3DVector>> Offset(List<List<T3DVector>> polys, bool closed, double delta, bool round)
        {
            JoinType join = round ? JoinType.Round : JoinType.Miter;
            EndType end = closed ? EndType.Polygon : (round ? EndType.Round : EndType.Square);
            PathsD solution = Clipper2Lib.Clipper.InflatePaths(ToPaths(polys), delta, join, end, 2.0, Precision);
            return FromPaths(solution);
        }

        /// <summary>
        /// The parts of a polyline inside a polygon (or outside it when keepOutside). A closed
        /// polyline is clipped as a ring that returns to its first point.
        /// </summary>
        public static List<List<T3DVector>> IntersectPolygonPolyline(List<T3DVector> polygon, List<T3DVector> polyline, bool polylineClosed, bool keepOutside)
        {
            var line = new List<T3DVector>(polyline);
            if (polylineClosed && line.Count > 1)
                line.Add(line[0]);
            return ClipOpen(new PathsD { ToPath(polygon) }, line, keepOutside ? ClipType.Difference : ClipType.Intersection);
        }

        private static List<List<T3DVector>> ClipOpen(PathsD polygons, List<T3DVector> line, ClipType clipType)
        {
            var c = new ClipperD(Precision);
            c.AddOpenSubject(ToPath(line));
            c.AddClip(polygons);
            var closedSolution = new PathsD();
            var openSolution = new PathsD();
            c.Execute(clipType, FillRule.NonZero, closedSolution, openSolution);
            var pieces = FromPaths(openSolution);
            // The clipper works in the plane: each vertex of the pieces takes the height of the
            // line where it lies.
            foreach (T3DVector p in pieces.SelectMany(x => x))
            {
                double best = double.MaxValue;
                for (int i = 0; i + 1 < line.Count; i++)
                {
                    var foot = new T3DVector();
                    double d = EVGeometricAlgor.FindClosestApproachSegment(new T3DVector(p.X, p.Y, 0), new T3DVector(line[i].X, line[i].Y, 0), new T3DVector(line[i + 1].X, line[i + 1].Y, 0), foot, out double ratio);
                    if (d < best) { best = d; p.Z = line[i].Z + ratio * (line[i + 1].Z - line[i].Z); }
                }
            }
            return pieces;
        }

        public static List<List<T3DVector>> Intersection(List<T3DVector> subject, List<T3DVector> clip)
        {
            return FromPaths(Clipper2Lib.Clipper.Intersect(new PathsD { ToPath(subject) }, new PathsD { ToPath(clip) }, FillRule.NonZero, Precision));
        }

        public static List<List<T3DVector>> Difference(List<T3DVector> subject, List<T3DVector> clip)
        {
            return FromPaths(Clipper2Lib.Clipper.Difference(new PathsD { ToPath(subject) }, new PathsD { ToPath(clip) }, FillRule.NonZero, Precision));
        }

        /// <summary>The outlines of the union of the polygons.</summary>
        public static List<List<T3DVector>> UnionMany(IEnumerable<EVPolyline> polygons)
        {
            return FromPaths(Clipper2Lib.Clipper.Union(ToPaths(polygons.Select(x => x.CoordsList)), new PathsD(), FillRule.NonZero, Precision));
        }

        /// <summary>Drops the polygon's vertices that lie within tol of the line through their neighbours.</summary>
        public static List<T3DVector> CleanPolygon(List<T3DVector> points, double tol)
        {
            return FromPath(Clipper2Lib.Clipper.SimplifyPath(ToPath(points), tol, true));
        }

        public static bool DoesIntersectPolygonsPolyline(List<EVPolyline> polygons, T3DVector p1, T3DVector p2)
        {
            return IntersectPolygonsPolyline(polygons, p1, p2).Count > 0;
        }

        /// <summary>The pieces of the segment p1-p2 inside the polygons.</summary>
        public static List<EVPolyline> IntersectPolygonsPolyline(List<EVPolyline> polygons, T3DVector p1, T3DVector p2)
        {
            return ClipOpen(ToPaths(polygons.Select(x => x.CoordsList)), new List<T3DVector> { p1, p2 }, ClipType.Intersection)
                .Select(x => new EVPolyline(false, x)).ToList();
        }

        /// <summary>The pieces of the segment p1-p2 outside the polygons.</summary>
        public static List<EVPolyline> DifferencePolygonsPolyline(List<EVPolyline> polygons, T3DVector p1, T3DVector p2)
        {
            return ClipOpen(ToPaths(polygons.Select(x => x.CoordsList)), new List<T3DVector> { p1, p2 }, ClipType.Difference)
                .Select(x => new EVPolyline(false, x)).ToList();
        }
    }
}
