/*
 * Builds an open polyline offset to one side of an open input polyline, in three ways. CreateLine
 * and CreateLineClipper2 grow the line into a closed outline with a Clipper library and build a
 * one-sided region from the line plus points pushed out 3 × distance (GetPolygon). They then
 * reopen the outline at an edge lying outside that region (OpenInflatedPolygon), clip it to the
 * region and give every point the input's mean Z. CreateLineLegacy instead densifies the vertices,
 * offsets each one with a miter construction, drops points too close to the source and densifies
 * again.
 */
using System;
using System.Collections.Generic;
using Galmevo.EVLibrary.Clipper;
using System.Linq;
using Clipper2Lib;

namespace Galmevo.EVLibrary.Classes
{
    public class PolylineOffset
    {
        /// <summary>
        /// Returns null for a null or closed input. A distance under 0.1 in magnitude returns the
        /// same vertices as an open polyline, and a two-point line is handed to CreateLine2D.
        /// </summary>
        public static EVPolyline CreateLine(EVPolyline polyline, double distance, bool buildRight)
        {
            if (polyline == null || polyline.Closed)
                return null;

            if (Math.Abs(distance) < 0.1)
                return new EVPolyline(false, polyline.CoordsList);

            if (polyline.CoordsList.Count == 2)
                return CreateLine2D(polyline, distance, buildRight);

            var points = new List<T3DVector>(polyline.CoordsList);
            // Only the first outline from ClipperInterface.Offset is used, so an empty result
            // means no offset can be built.
            var offsets = ClipperInterface.Offset(points, false, distance, false);
            if (offsets.Count == 0)
                return null;

            // The region decides which side survives: the clip below keeps only the part of the
            // reopened outline lying inside it.
            var polygon = GetPolygon(polyline, distance, buildRight);
            var inflated = OpenInflatedPolygon(polygon, offsets[0]);

            var inflPolygons = ClipperInterface.IntersectPolygonPolyline(polygon, inflated, false, false);
            if (inflPolygons.Count == 0)
                return null;
            // Only the first clipped piece is returned, with every point set to the mean input Z;
            // vertex heights 10, 12 and 14 give 12.
            var avg = polyline.CoordsList.Average(x => x.Z);
            foreach (var p in inflPolygons[0])
                p.Z = avg;

            return new EVPolyline(false, inflPolygons[0]);
        }

        /// <summary>
        /// Shifts both endpoints by distance along the segment's unit perpendicular, (dir.Y,
        /// -dir.X) for the right and (-dir.Y, dir.X) for the left. For a segment heading along +X
        /// with distance 2, right moves it by (0, -2) and left by (0, 2); a negative distance moves
        /// to the other side.
        /// </summary>
        public static EVPolyline CreateLine2D(EVPolyline polyline, double distance, bool buildRight)
        {
            T3DVector dir = (polyline.CoordsList[1] - polyline.CoordsList[0]).Normalized();
            T3DVector normal = buildRight ? new T3DVector(dir.Y, -dir.X, 0) : new T3DVector(-dir.Y, dir.X, 0);
            T3DVector v = distance * normal;
            return new EVPolyline(polyline.CoordsList[0] + v, polyline.CoordsList[1] + v);
        }

        /// <summary>
        /// Rotates the closed outline so it starts just after the first edge with both ends outside
        /// the region (tolerance 0.00001); that edge becomes the gap between the last and first
        /// points and is dropped. With five points and the first outside edge at 2, the order
        /// becomes 3, 4, 0, 1, 2. If no edge qualifies the index stays -1 and the order is
        /// unchanged.
        /// </summary>
        private static List<T3DVector> OpenInflatedPolygon(List<T3DVector> polygon, List<T3DVector> inflated)
        {
            // find the first segment out of both
            var firstIn2Start = -1;
            for (int i = 0; i < inflated.Count; i++)
            {
                var p1 = inflated[i];
                var p2 = inflated[(i + 1) % inflated.Count];

                if (!EVGeometricAlgor.Is2DPtInside(polygon, p1, 0.00001)
                    && !EVGeometricAlgor.Is2DPtInside(polygon, p2, 0.00001))
                {
                    firstIn2Start = i;
                    break;
                }
            }
            // turn the inflated poly to an open offset polyline
            var openInflated = new List<T3DVector>();
            for (int i = 0; i < inflated.Count; i++)
            {
                openInflated.Add(inflated[(firstIn2Start + 1 + i) % inflated.Count]);
            }
            return openInflated;
        }

        /// <summary>
        /// Builds the one-sided clip region: the start pushed out 3 × distance along the first
        /// segment's perpendicular, all input vertices, the end pushed out along the last segment's
        /// perpendicular, then walking back from the end, mitered 3 × distance points for the
        /// interior corners that pass the side test. Needs at least two vertices; with exactly two,
        /// the corner loop does not run.
        /// </summary>
        private static List<T3DVector> GetPolygon(EVPolyline polyline, double distance, bool buildRight)
        {
            const double d = 3;
            var polygon = new List<T3DVector>();
            T3DVector dir = (polyline.CoordsList[1] - polyline.CoordsList[0]).Normalized();
            T3DVector normal = buildRight ? new T3DVector(dir.Y, -dir.X, 0) : new T3DVector(-dir.Y, dir.X, 0);
            polygon.Add(polyline.CoordsList[0] + d * distance * normal);
            polygon.AddRange(polyline.CoordsList);
            dir = (polyline.CoordsList[polyline.CoordsList.Count - 1] - polyline.CoordsList[polyline.CoordsList.Count - 2]).Normalized();
            normal = buildRight ? new T3DVector(dir.Y, -dir.X, 0) : new T3DVector(-dir.Y, dir.X, 0);
            polygon.Add(polyline.CoordsList[polyline.CoordsList.Count - 1] + d * distance * normal);
            for (int i = polyline.CoordsList.Count - 1; i >= 2; i--)
            {
                var p2 = polyline.CoordsList[i];
                var p1 = polyline.CoordsList[i - 1];
                var p0 = polyline.CoordsList[i - 2];
                // Corners whose IsRight result differs from buildRight add no point to the far
                // boundary.
                if (EVGeometricAlgor.IsRight(p0, p2, p1) != buildRight)
                    continue;

                // The points are passed end first because the walk runs backwards, and reversing a
                // direction flips its perpendicular, so growLeft is !buildRight. For buildRight
                // the reversed direction (-dx, -dy) gives (dy, -dx), the same as the forward right
                // normal used above.
                var pt = FindIntercept(p2, p1, p0, d*distance, !buildRight);
                if (pt != null)
                    polygon.Add(pt);
            }
            return polygon;
        }

        /// <summary>
        /// Only X and Y go into the Clipper2 path; Z is dropped.
        /// </summary>
        private static PathD MakePath(List<T3DVector> poly)
        {
            return new PathD(poly.Select(x => new PointD(x.X, x.Y)));
        }

        /// <summary>
        /// Interleaves coordinates as x0, y0, x1, y1, and so on, so n points yield 2n values; Z is
        /// dropped.
        /// </summary>
        private static double[] MakeDoubleArray(List<T3DVector> poly)
        {
            var result = new double[poly.Count * 2];
            for (int i = 0; i < poly.Count; i++)
            {
                result[2 * i] = poly[i].X;
                result[2 * i + 1] = poly[i].Y;
            }
            return result;
        }

        /// <summary>
        /// Every returned point has Z = 0.
        /// </summary>
        private static List<T3DVector> FromPathD(PathD sol)
        {
            return sol.Select(d => new T3DVector(d.x, d.y, 0)).ToList();
        }

        /// <summary>
        /// Same pipeline as CreateLine, calling Clipper2 directly: the open path is inflated with
        /// square joins and ends, miter limit 2 and two decimal places of precision. It has no
        /// small-distance or two-point shortcut, so GetPolygon needs at least two vertices here.
        /// </summary>
        public static EVPolyline CreateLineClipper2(EVPolyline polyline, double distance, bool buildRight)
        {
            if (polyline == null || polyline.Closed)
                return null;

            var paths = new PathsD();
            var path = MakePath(polyline.CoordsList);
            paths.Add(path);
            var inflatedPaths = Clipper2Lib.Clipper.InflatePaths(paths, distance, JoinType.Square, EndType.Square, 2, 2);
            if (inflatedPaths.Count == 0)
                return null;

            var polygon = GetPolygon(polyline, distance, buildRight);
            var inflated = OpenInflatedPolygon(polygon, FromPathD(inflatedPaths[0]));

            // The reopened outline is an open subject and the region a closed clip; open results
            // of the intersection go to openSolution, and the closed-solution list is discarded.
            var c = new ClipperD(2);
            c.AddOpenSubject(MakePath(inflated));
            c.AddClip(MakePath(polygon));

            var openSolution = new PathsD();
            // A failed Execute and an empty open result both yield null.
            if (!c.Execute(ClipType.Intersection, FillRule.NonZero, new PathsD(), openSolution)) 
            return null;

            if (openSolution.Count == 0)
            return null;

            // Only the first open piece is kept and given the mean input Z.
            var result = FromPathD(openSolution[0]);
            var avg = polyline.CoordsList.Average(x => x.Z);
            foreach (var p in result)
                p.Z = avg;
            return new EVPolyline(false, result);
        }

        /// <summary>
        /// Null and closed inputs stop here, so CreatePoints3 gets only open polylines from this
        /// path.
        /// </summary>
        public static EVPolyline CreateLineLegacy(EVPolyline _Polyline, double distance, bool buildRight)
        {
            if (_Polyline == null || _Polyline.Closed)
                return null;

            return CreatePoints3(_Polyline, distance, buildRight);
        }

        /// <summary>
        /// Longest segment the densifying passes allow; longer segments are split.
        /// </summary>
        private static readonly double BATTER_MIN_DIST = 5;

        /// <summary>
        /// Densifies a clone of the vertices, offsets each vertex horizontally (angle π/2), removes
        /// offsets lying within 0.98 × distance of any densified source vertex, then densifies the
        /// offsets. The result keeps the input's Closed flag.
        /// </summary>
        private static EVPolyline CreatePoints3(EVPolyline polyline, double distance, bool buildRight)
        {
            var aCol = Calnoza.Utils.CalnozaUtils.DeepCloneList(polyline.CoordsList);
            CreatePoints_EnsureEnoughPoints(aCol, polyline.Closed, BATTER_MIN_DIST);

            var bCol = CreatePoints_SolvePolyline(aCol, polyline.Closed, Math.PI / 2, distance, buildRight);
            CreatePoints_TrimConcavePoints(aCol, bCol, distance);
            CreatePoints_EnsureEnoughPoints(bCol, polyline.Closed, BATTER_MIN_DIST);

            return new EVPolyline(polyline.Closed, bCol);
        }

        /// <summary>
        /// Neighbours wrap on a closed line; on an open line the first vertex has no previous and
        /// the last no next, so the ends are pushed straight along their single segment's
        /// perpendicular. buildRight picks the perpendicular's sign. A vertex whose neighbours are
        /// both missing or coincident adds no point, so the output can be shorter than the input.
        /// </summary>
        private static List<T3DVector> CreatePoints_SolvePolyline(List<T3DVector> aCol, bool closed, double angle, double distance, bool buildRight)
        {
            var bCol = new List<T3DVector>();

            for (var i = 0; i < aCol.Count; i++)
            {
                var p0 = aCol[(i - 1 + aCol.Count) % aCol.Count];
                var p1 = aCol[i];
                var p2 = aCol[(i + 1) % aCol.Count];
                if (!closed && i == 0)
                    p0 = null;
                else if (!closed && i == aCol.Count - 1)
                    p2 = null;
                var p = new T3DVector();
                if (CreatePoints_FindIntercept(p0, p1, p2, angle, distance, p, false, buildRight))
                    bCol.Add(p);
            }

            return bCol;
        }

        /// <summary>
        /// Splits any segment longer than minSpacing at its midpoint without advancing i, so the
        /// new first half is checked again. A 12-long segment with spacing 5 becomes 6 + 6, then 3
        /// + 3 + 6, then four pieces of 3. A closed list also checks the closing segment, whose
        /// midpoint is appended at the end.
        /// </summary>
        private static void CreatePoints_EnsureEnoughPoints(List<T3DVector> aCol, bool closed, double minSpacing)
        {
            int i = 0;
            int count = closed ? aCol.Count : aCol.Count - 1;

            while (i < count)
            {
                if (aCol[i].MagnOfDifference(aCol[((i + 1) % aCol.Count)]) > minSpacing)
                {
                    var p = T3DVector.FindIntermediate(aCol[i], aCol[((i + 1) % aCol.Count)], 0.5);
                    if (i == aCol.Count - 1)
                        aCol.Add(p);
                    else aCol.Insert(i + 1, p);
                    count++;
                }
                else
                    i++;
            }
        }

        /// <summary>
        /// Returns the point dist from p1 on the offset side of both p0→p1 and p1→p2: the offset
        /// along the first segment's unit perpendicular plus c along its direction. With growLeft
        /// false the perpendicular is (-y, x), a quarter turn counterclockwise; growLeft true flips
        /// it. Neighbours closer than 0.00001 count as missing; with one missing the point is
        /// offset straight out, with both missing the result is null.
        /// </summary>
        private static T3DVector FindIntercept(T3DVector p0, T3DVector p1, T3DVector p2, double dist, bool growLeft)
        {

            double x1, y1, x2, y2;

            x1 = x2 = y1 = y2 = 0;

            if (p0 != null)
            {
                x1 = p1.X - p0.X;
                y1 = p1.Y - p0.Y;
                double magnOfUnitVector = Math.Sqrt(x1 * x1 + y1 * y1);
                if (magnOfUnitVector < 0.00001)
                {
                    p0 = null;
                }
                else
                {
                    x1 /= magnOfUnitVector;
                    y1 /= magnOfUnitVector;
                }
            }

            if (p2 != null)
            {
                x2 = p2.X - p1.X;
                y2 = p2.Y - p1.Y;
                double magnOfUnitVector = Math.Sqrt(x2 * x2 + y2 * y2);
                if (magnOfUnitVector < 0.00001)
                {
                    p2 = null;
                }
                else
                {
                    x2 /= magnOfUnitVector;
                    y2 /= magnOfUnitVector;
                }
            }
            if (p0 == null && p2 == null)
                return null;

            double growLeftNum = growLeft ? -1 : 1;
            if (p0 == null)
            {
                return p1 + new T3DVector(-growLeftNum * y2 * dist, growLeftNum * x2 * dist, 0);
            }
            if (p2 == null)
            {
                return p1 + new T3DVector(-growLeftNum * y1 * dist, growLeftNum * x1 * dist, 0);
            }

            double c;
            const double postToProjOnV0Dist = 1;
            // c slides the point along the first segment until it is also dist from the second.
            // For directions (1,0) then (0,1) with growLeft false, the denominator is 1 and c = (0
            // − 1)·dist = −dist, giving p1 + (−dist, dist), the miter corner. Parallel or reversed
            // directions give a denominator near 0, so c = 0 and the plain perpendicular offset is
            // used.
            double denominator = x1 * y2 - y1 * x2;
            if (Math.Abs(denominator) > 0.00001) //not back to back
            {
                c = ((x2 * x1 + y2 * y1 - postToProjOnV0Dist) * dist) / denominator;
            }
            else
            {
                c = 0;
            }

            return p1 + new T3DVector(growLeftNum * (-y1 * dist + x1 * c),
                growLeftNum * (x1 * dist + y1 * c), 0);

        }

        /// <summary>
        /// Same construction as FindIntercept, but it writes into resPt and returns false where
        /// that returns null. The offset is tilted by angle: sideways dist·sin(angle), Z changed by
        /// dist·cos(angle), upward unless growDownwards. With dist 4 and angle π/6 the point moves
        /// 2 sideways and about 3.46 up; at π/2 the Z change is negligible.
        /// </summary>
        private static bool CreatePoints_FindIntercept(T3DVector p0, T3DVector p1, T3DVector p2, double angle, double dist, T3DVector resPt, bool growDownwards, bool growLeft)
        {
            double x1 = 0;
            double y1 = 0;
            double x2 = 0;
            double y2 = 0;
            double magnOfUnitVector;

            if (p0 != null)
            {
                x1 = p1.X - p0.X;
                y1 = p1.Y - p0.Y;
                magnOfUnitVector = Math.Sqrt(x1 * x1 + y1 * y1);
                if (magnOfUnitVector < 0.00001)
                {
                    p0 = null;
                }
                else
                {
                    x1 /= magnOfUnitVector;
                    y1 /= magnOfUnitVector;
                }
            }

            if (p2 != null)
            {
                x2 = p2.X - p1.X;
                y2 = p2.Y - p1.Y;
                magnOfUnitVector = Math.Sqrt(x2 * x2 + y2 * y2);
                if (magnOfUnitVector < 0.00001)
                {
                    p2 = null;
                }
                else
                {
                    x2 /= magnOfUnitVector;
                    y2 /= magnOfUnitVector;
                }
            }
            if (p0 == null && p2 == null)
                return false;

            magnOfUnitVector = dist * Math.Sin(angle);
            double growDownNum = growDownwards ? -1 : 1;
            double growLeftNum = growLeft ? -1 : 1;

            if (p0 == null)
            {
                resPt.X = p1.X - growLeftNum * y2 * magnOfUnitVector;
                resPt.Y = p1.Y + growLeftNum * x2 * magnOfUnitVector;
                resPt.Z = p1.Z + growDownNum * dist * Math.Cos(angle);
            }
            else if (p2 == null)
            {
                resPt.X = p1.X - growLeftNum * y1 * magnOfUnitVector;
                resPt.Y = p1.Y + growLeftNum * x1 * magnOfUnitVector;
                resPt.Z = p1.Z + growDownNum * dist * Math.Cos(angle);
            }
            else
            {
                double c;
                double v0_to_v1_x = -magnOfUnitVector * y1, v0_to_v1_y = magnOfUnitVector * x1;
                const double postToProjOnV0Dist = 1;
                double denominator = x1 * y2 - y1 * x2;
                if (Math.Abs(denominator) > 0.00001) //not back to back
                {
                    c = ((x2 * x1 + y2 * y1 - postToProjOnV0Dist) * magnOfUnitVector) / denominator;
                }
                else
                {
                    c = 0;
                }

                resPt.X = p1.X + growLeftNum * (v0_to_v1_x + x1 * c);
                resPt.Y = p1.Y + growLeftNum * (v0_to_v1_y + y1 * c);
                resPt.Z = p1.Z + growDownNum * dist * Math.Cos(angle);
            }
            return true;
        }

        /// <summary>
        /// Removes every offset point lying within 0.98 × distance of any source vertex. A removal
        /// leaves i in place so the point shifted into that slot is checked next. A negative
        /// distance removes nothing, because a distance between points is never negative.
        /// </summary>
        private static void CreatePoints_TrimConcavePoints(List<T3DVector> aCol, List<T3DVector> bCol, double distance)
        {
            int i = 0;

            while (i <= bCol.Count - 1)
            {
                bool toDelete = false;
                for (int j = 0; j < aCol.Count; j++)
                {
                    if (bCol[i].MagnOfDifference(aCol[j]) < 0.98 * distance)
                    {
                        toDelete = true;
                        break;
                    }
                }
                if (toDelete)
                    bCol.RemoveAt(i);
                else
                    i++;
            }
        }
    }
}
