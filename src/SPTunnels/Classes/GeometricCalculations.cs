/*
 * Static 2D geometry helpers for closed and open outlines held as lists of T3DVector, mostly
 * working in X and Y. GetInnerContour and ExpandPolygon build offset contours: they normalise
 * winding with Get2DArea, then call InterceptTwoLinesWithOffset for each vertex, or the
 * single-segment right or left offset helpers at the ends of an open run. Other groups measure
 * perimeters, find a point and bearing at a distance along an open polyline, walk an outline up to
 * a given Y, compute outer tangents between two circles and the area between them, and build a
 * convex hull one point at a time through AddPoint. No state is shared; results come back through
 * return values, out parameters, or lists and points supplied by the caller.
 */
using Calnoza.Utils;
using C5;
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace SPTunnels.Classes
{
    public class GeometricCalculations
    {
        // Minimum line segment to process - shorter lines cause divide by zero issues
        private const double MIN_LINE_SEGMENT = 0.01;
        /// <summary>
        /// Slack in distance units that GetPointAlongIncompletePerimeter allows past the end of the
        /// polyline before it gives up.
        /// </summary>
        private const double PERIMETER_TOLERANCE = 0.01;
        /// <summary>
        /// Debug aid that writes one "X, Y" line per point with two decimals; it returns at once
        /// unless a debugger is attached.
        /// </summary>
        private static void DumpCollection(List<T3DVector> aCol, String FileName)
        {
            if (!System.Diagnostics.Debugger.IsAttached)
                return;
            String[] sline = new String[aCol.Count];
            for (int i = 0; i < aCol.Count; i++) { sline[i] = $"{aCol[i].X:f2}, {aCol[i].Y:f2}"; }
            File.WriteAllLines(FileName, sline);

        }

        public static double Sqr(double a)
        {
            return (a * a);
        }

        /// <summary>
        /// Projects RefPt onto segment aPt–bPt in 2D, clamps the projection parameter t to [0,1],
        /// writes the nearest point into ResPt and returns its 2D distance to RefPt. Example:
        /// a=(0,0), b=(10,0), RefPt=(4,3) gives t=40/100=0.4, ResPt=(4,0) and distance 3.
        /// </summary>
        private static double FindClosestApproachSegment(T3DVector RefPt, T3DVector aPt, T3DVector bPt, T3DVector ResPt)
        {
            var v = bPt.X - aPt.X;
            var w = bPt.Y - aPt.Y;
            // l2 holds the segment length, not its square, so the projection below divides by
            // Sqr(l2). A segment shorter than 1e-3 is treated as the single point aPt so that
            // nothing is divided by almost zero.
            var l2 = Math.Sqrt(Sqr(v) + Sqr(w));
            if (Math.Abs(l2) < 1e-3)
                ResPt.AssignData(aPt);
            else
            {
                var t = (((RefPt.X - aPt.X) * (bPt.X - aPt.X)) + ((RefPt.Y - aPt.Y) * (bPt.Y - aPt.Y))) / Sqr(l2);
                if (t <= 0)
                    ResPt.AssignData(aPt);
                else if (t >= 1)
                    ResPt.AssignData(bPt);
                else
                {
                    ResPt.X = aPt.X + (t * (bPt.X - aPt.X));
                    ResPt.Y = aPt.Y + (t * (bPt.Y - aPt.Y));
                    ResPt.Z = 0;
                }
            }
            return EVGeometricAlgor.Distance2D(ResPt, RefPt);
        }
        /// <summary>
        /// Builds the offset corner at p1: segments p0–p1 and p1–p2 are each shifted Offset to the
        /// right of their direction of travel, and pc is where the two shifted lines cross.
        /// Example: p0=(0,0), p1=(10,0), p2=(10,10) gives sin_th=1, cos=0, p=10+Offset and
        /// pc=(10+Offset, -Offset). Returns false with pc null when both segments are shorter than
        /// MIN_LINE_SEGMENT or when they are parallel.
        /// </summary>
        private static bool InterceptTwoLinesWithOffset(T3DVector p0, T3DVector p1, T3DVector p2, double Offset, out T3DVector pc)
        {
            // Find unit vectors for each line.  
            var vu_x = p1.X - p0.X;
            var vu_y = p1.Y - p0.Y;
            var vu_l = Math.Sqrt(Sqr(vu_x) + Sqr(vu_y));
            var wu_x = p2.X - p1.X;
            var wu_y = p2.Y - p1.Y;
            var wu_l = Math.Sqrt(Sqr(wu_x) + Sqr(wu_y));
            if (vu_l < MIN_LINE_SEGMENT && wu_l < MIN_LINE_SEGMENT)
            {
                pc = null;
                return false;
            }
            if (vu_l < MIN_LINE_SEGMENT)
            {
                // Line 1 is too tiny; we can't get an accurate 
                // unit vector.  Just use the second line's vector.
                wu_x /= wu_l;
                wu_y /= wu_l;
                // No true corner can be found here, so pc is just p1 moved Offset along the
                // perpendicular (-y, x) of the usable segment.
                pc = new T3DVector(p1.X - wu_y * Offset, p1.Y + wu_x * Offset, 0);
                return true;
            }
            if (wu_l < MIN_LINE_SEGMENT)
            {
                // Line 2 is too tiny.  Just use the first
                // line's vector.
                vu_x /= vu_l;
                vu_y /= vu_l;
                pc = new T3DVector(p1.X - vu_y * Offset, p1.Y + vu_x * Offset, 0);
                return true;
            }
            vu_x /= vu_l;
            vu_y /= vu_l;
            wu_x /= wu_l;
            wu_y /= wu_l;
            // Find sin theta
            var sin_th = vu_x * wu_y - vu_y * wu_x;
            // sin_th is the cross product of the two unit directions. It is near zero for a
            // reversal and also for a vertex in the middle of a straight run, and callers then
            // leave that vertex out.
            if (Math.Abs(sin_th) < 1e-3)
            {
                // The lines are at 180 degrees!
                pc = null;
                return false;
            }
            // p is the distance along the first direction from p0's shifted position to the
            // crossing, found by solving both shifted line equations with cos = vu·wu.
            var p = (Offset + (sin_th * vu_l) - ((vu_x * wu_x + vu_y * wu_y) * Offset)) / sin_th;
            pc = new T3DVector(p0.X + vu_y * Offset + vu_x * p, p0.Y - vu_x * Offset + vu_y * p, 0);
            return true;
        }
        /// <summary>
        /// Offsets p0 by Offset to the right of the direction p0→p1, using the normal (vu_y,
        /// -vu_x); GetInnerContour uses it for the first vertex of an open run. Returns false with
        /// pc null when the segment is shorter than MIN_LINE_SEGMENT.
        /// </summary>
        private static bool RightHandInterceptOffset(T3DVector p0, T3DVector p1, double Offset, out T3DVector pc)
        {
            var vu_x = p1.X - p0.X;
            var vu_y = p1.Y - p0.Y;
            var vu_l = Math.Sqrt(Sqr(vu_x) + Sqr(vu_y));
            if (vu_l < MIN_LINE_SEGMENT)
            {
                pc = null;
                return false;
            }
            vu_x /= vu_l;
            vu_y /= vu_l;
            pc = new T3DVector(p0.X + vu_y * Offset, p0.Y - vu_x * Offset, 0);
            return true;
        }
        /// <summary>
        /// Offsets p0 by Offset to the left of p0→p1. GetInnerContour passes the end vertex and the
        /// vertex before it, and the reversed direction makes this the same side as the right-hand
        /// offsets: for a forward edge along +X, both shift Y by -Offset.
        /// </summary>
        private static bool LeftHandInterceptOffset(T3DVector p0, T3DVector p1, double Offset, out T3DVector pc)
        {
            var vu_x = p1.X - p0.X;
            var vu_y = p1.Y - p0.Y;
            var vu_l = Math.Sqrt(Sqr(vu_x) + Sqr(vu_y));
            if (vu_l < MIN_LINE_SEGMENT)
            {
                pc = null;
                return false;
            }
            vu_x /= vu_l;
            vu_y /= vu_l;
            pc = new T3DVector(p0.X - vu_y * Offset, p0.Y + vu_x * Offset, 0);
            return true;
        }
        /// <summary>
        /// Fills bCol with aCol's outline shifted by Offset, either as a closed loop (StartPt ==
        /// -1) or as an open run of vertices from StartPt to EndPt. Vertices whose offset cannot be
        /// found are left out, so bCol can hold fewer points than the run.
        /// </summary>
        public static void GetInnerContour(List<T3DVector> aCol, List<T3DVector> bCol, double Offset, int StartPt, int EndPt)
        {
            T3DVector ip;
            var newCol = new List<T3DVector>();
            // The copy is made before bCol.Clear, so aCol and bCol may be the same list.
            foreach (var pt in aCol) { newCol.Add(pt); }
            // Reversing when Get2DArea is positive puts every input into one winding, so the
            // right-hand offsets land on a consistent side of the outline. StartPt and EndPt then
            // index this possibly reversed order.
            if (EVGeometricAlgor.Get2DArea(newCol) > 0) { newCol.Reverse(); }
            bCol.Clear();
            if (StartPt == -1)
            {
                for (int i = 0; i < newCol.Count; i++)
                {
                    // The modulo indices wrap, so the first vertex takes the last as its
                    // predecessor and the last takes the first as its successor.
                    if (InterceptTwoLinesWithOffset(newCol[(i - 1 + newCol.Count) % newCol.Count], newCol[i % newCol.Count], newCol[(i + 1) % newCol.Count], Offset, out ip))
                        bCol.Add(ip);
                }
            }
            else
            { // Go around the perimeter
                // Unwraps a run that crosses the end of the list: with 8 vertices, StartPt=6 and
                // EndPt=2 become 6..10, which visits 6, 7, 0, 1, 2 through the modulo indexing.
                // When StartPt equals EndPt only the start branch runs, giving one point.
                if (StartPt > EndPt) { EndPt += newCol.Count; }
                for (int i = StartPt; i <= EndPt; i++)
                {
                    if (i == StartPt)
                    {
                        if (RightHandInterceptOffset(newCol[i % newCol.Count], newCol[(i + 1) % newCol.Count], Offset, out ip))
                            bCol.Add(ip);
                    }
                    else if (i == EndPt)
                    {
                        if (LeftHandInterceptOffset(newCol[i % newCol.Count], newCol[(i + newCol.Count - 1) % newCol.Count], Offset, out ip))
                            bCol.Add(ip);
                    }
                    else
                    {
                        if (InterceptTwoLinesWithOffset(newCol[(i - 1 + newCol.Count) % newCol.Count], newCol[i % newCol.Count], newCol[(i + 1) % newCol.Count], Offset, out ip))
                            bCol.Add(ip);
                    }
                }
            }
        }
        /// <summary>
        /// Closed perimeter in 2D, including the edge from the last point back to the first; 0 for
        /// an empty list.
        /// </summary>
        public static double GetPerimeterLength(List<T3DVector> aCol)
        {
            double rslt = 0;
            for (int i = 0; i < aCol.Count; i++)
            {
                rslt += EVGeometricAlgor.Distance2D(aCol[i], aCol[(i + 1) % aCol.Count]);
            }
            return rslt;
        }
        /// <summary>
        /// Open polyline length in 2D over Count-1 segments, without a closing edge; 0 for fewer
        /// than two points.
        /// </summary>
        public static double GetIncompletePerimeterLength(List<T3DVector> aCol)
        {
            double rslt = 0;
            for (int i = 0; i < aCol.Count - 1; i++)
            {
                rslt += EVGeometricAlgor.Distance2D(aCol[i], aCol[i + 1]);
            }
            return rslt;
        }
        /// <summary>
        /// Finds the point at distance x along the open polyline aCol, writes it into aPt and sets
        /// aBearing to the direction of that segment in radians, within [-π, π]. Returns false when
        /// x lies beyond the length plus tolerance, or when no segment is reached.
        /// </summary>
        public static bool GetPointAlongIncompletePerimeter(double x, List<T3DVector> aCol, T3DVector aPt, double allowOvershoot, out double aBearing)
        {
            // Calculate the distance from the starting point until we pass the supplied
            // distance, then find the point on the line segment the supplied distance.
            bool rslt = false;
            aBearing = 0;
            double OverShootAllowed = PERIMETER_TOLERANCE;
            if (allowOvershoot < 0) // Weird but true, allow undershoot
            {
                // Only a negative allowOvershoot widens the tolerance: -0.5 gives 0.01+0.5=0.51,
                // while any positive value leaves it at 0.01.
                OverShootAllowed -= allowOvershoot;
            }
            // This early check uses the 2D length, while the walk below measures segments with
            // Distance3D. A list with fewer than two points passes it for small x, but the loop
            // never runs and the result is false.
            if (x > GetIncompletePerimeterLength(aCol) + OverShootAllowed) { return false; }
            double csum = 0;
            double dx, dy, dz, l;
            for (int i = 0; i < aCol.Count - 1; i++)
            {
                var v1 = aCol[i];
                var v2 = aCol[i + 1];
                // csum is the length of the segments already passed; the target lies on this
                // segment when the remaining distance x-csum is shorter than the segment.
                if ((x - csum) < EVGeometricAlgor.Distance3D(v1, v2))
                {
                    dx = v2.X - v1.X;
                    dy = v2.Y - v1.Y;
                    dz = v2.Z - v1.Z;
                    l = Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
                    if (l == 0)
                    {
                        // A zero-length segment has no direction, so it is skipped without adding
                        // to csum.
                        continue;
                    }
                    aPt.AssignValues(v1.X + (dx * (x - csum) / l), v1.Y + (dy * (x - csum) / l), v1.Z + (dz * (x - csum) / l));
                    if (dx == 0)
                    {
                        if (dy > 0) { aBearing = -(Math.PI / 2); }
                        else { aBearing = (Math.PI / 2); }
                    }
                    else
                    {
                        // Atan2(dx, dy) measures from +Y toward +X, and subtracting π/2 gives 0
                        // for a segment along +X, -π/2 along +Y and π/2 along -Y, matching the
                        // dx==0 branch.
                        aBearing = (Math.Atan2(dx, dy) - (Math.PI / 2));
                    }
                    rslt = true;
                    break;
                }
                else if (i < aCol.Count - 2)
                {
                    // Only segments before the last add to csum, so when x is past every earlier
                    // segment the final segment is used.
                    csum += EVGeometricAlgor.Distance3D(aCol[i], aCol[i + 1]);
                }
                else
                {
                    dx = v2.X - v1.X;
                    dy = v2.Y - v1.Y;
                    dz = v2.Z - v1.Z;
                    l = Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
                    if (l == 0) { continue; }
                    // On the last segment x-csum may exceed its length, so the point is
                    // extrapolated past the final vertex by at most the allowed tolerance.
                    aPt.AssignValues(v1.X + (dx * (x - csum) / l), v1.Y + (dy * (x - csum) / l), v1.Z + (dz * (x - csum) / l));
                    if (dx == 0)
                    {
                        if (dy > 0) { aBearing = -(Math.PI / 2); }
                        else { aBearing = (Math.PI / 2); }
                    }
                    else
                    {
                        aBearing = (Math.Atan2(dx, dy) - (Math.PI / 2));
                    }
                    rslt = true;
                }
            }
            // Atan2 lies in (-π, π], so after subtracting π/2 only values below -π need wrapping.
            // Example: dx=-1, dy=-0.1 gives about -1.671-1.571=-3.242, which becomes 3.041.
            if (aBearing < -Math.PI)
            {
                aBearing = aBearing + (2 * Math.PI);
            }
            else if (aBearing > Math.PI)
            {
                aBearing = aBearing - (2 * Math.PI);
            }
            return rslt;
        }
        /// <summary>
        /// Y is treated as the height; a point exactly at Height counts as not above.
        /// </summary>
        private static bool GetHeightPointOnPerimeter_IsAbove(List<T3DVector> aCol, int i, double Height)
        {
            return aCol[i].Y > Height;
        }
        /// <summary>
        /// Interpolates in X where segment p1–p2 crosses the horizontal line Y=height, writing only
        /// pint.X and pint.Y. Example: p1=(0,0), p2=(4,2) and height 1 give pint=(2,1). Returns
        /// false for a horizontal segment.
        /// </summary>
        private static bool GetHeightPointOnPerimeter_FindIntercept(T3DVector p1, T3DVector p2, T3DVector pint, double height)
        {
            double dx, dy;
            bool rslt;
            dx = p2.X - p1.X;
            dy = p2.Y - p1.Y;
            rslt = (dy != 0);
            if (rslt)
            {
                pint.X = p1.X + (dx * (height - p1.Y) / dy);
                pint.Y = height;
            }
            return rslt;
        }
        /// <summary>
        /// Walks aCol from its first point (GoForward) or from its last, adding segment lengths
        /// until the next point rises above Height, then adds the distance to the interpolated
        /// crossing and returns the total. If the starting point is already above, the result is
        /// Height minus its Y, a negative value: start Y=5 with Height 3 gives -2.
        /// </summary>
        public static double GetHeightPointOnPerimeter(double Height, bool GoForward, List<T3DVector> aCol)
        {
            int i;
            int next;
            double csum = 0;
            var pint = new T3DVector();
            if (GoForward) { i = 0; }
            else { i = aCol.Count - 1; }
            if (GetHeightPointOnPerimeter_IsAbove(aCol, i, Height)) { return Height - aCol[i].Y; }
            do
            {
                if (GoForward) { next = i + 1; }
                else { next = i - 1; }
                if (!GetHeightPointOnPerimeter_IsAbove(aCol, next, Height))
                {
                    csum += EVGeometricAlgor.Distance3D(aCol[i], aCol[next]);
                }
                else
                {
                    if (!GetHeightPointOnPerimeter_FindIntercept(aCol[i], aCol[next], pint, Height))
                    {
                        break;
                    }
                    else
                    {
                        csum += EVGeometricAlgor.Distance3D(aCol[i], pint);
                        break;
                    }
                }
                if (GoForward) { i++; }
                else { i--; }
            } while (i < aCol.Count - 1 && i > 0);
            return csum;
        }
        /// <summary>
        /// Tests the candidate point T=(x1, y1) against P=(x0, y0) through the dot product (P+T)·T
        /// and accepts it within 1e-5. The first accepted angle goes to ta and the second to tb,
        /// and only the second makes this return true.
        /// </summary>
        private static bool CircleTangent_TestResult(double x0, double y0, double x1, double y1, double t,
                                                    ref bool firstReady, ref double ta, ref double tb)
        {
            var dx = ((x0 + x1) * x1) + ((y0 + y1) * y1);
            if (Math.Abs(dx) > 0.00001) { return false; }
            if (!firstReady)
            {
                firstReady = true;
                ta = t;
                return false;
            }
            tb = t;
            return true;
        }
        /// <summary>
        /// Searches for two angles t at which the point r(cos t, sin t) on a circle round the
        /// origin passes the test above. Returns false when x0²+y0² &lt; r², where no tangent
        /// exists.
        /// </summary>
        private static bool CircleTangent(double x0, double y0, double r, ref double ta, ref double tb)
        {
            var dx = Sqr(x0) + Sqr(y0) - Sqr(r);
            if (dx < 0) { return false; }
            dx = Math.Sqrt(dx);
            bool firstready = false;
            // Acos only returns angles in [0, π], so each root is tried with both signs, which
            // gives up to four candidates from the two ± forms.
            var t = Math.Acos(((-r * x0) + (y0 * dx)) / (Sqr(x0) + Sqr(y0)));
            if (CircleTangent_TestResult(x0, y0, r * Math.Cos(t), r * Math.Sin(t), t, ref firstready, ref ta, ref tb)) { return true; }
            if (CircleTangent_TestResult(x0, y0, r * Math.Cos(-t), r * Math.Sin(-t), -t, ref firstready, ref ta, ref tb)) { return true; }
            t = Math.Acos(((-r * x0) - (y0 * dx)) / (Sqr(x0) + Sqr(y0)));
            if (CircleTangent_TestResult(x0, y0, r * Math.Cos(t), r * Math.Sin(t), t, ref firstready, ref ta, ref tb)) { return true; }
            if (CircleTangent_TestResult(x0, y0, r * Math.Cos(-t), r * Math.Sin(-t), -t, ref firstready, ref ta, ref tb)) { return true; }
            return false;
        }
        /// <summary>
        /// Computes where the two outer tangent lines touch two circles: a and c lie on one
        /// tangent, b and d on the other, with a and b on the first circle. Returns false, with
        /// every output 0, when no tangents are found.
        /// </summary>
        public static bool TwoCircleTangent(double x1, double y1, double r1, double x2, double y2, double r2,
                                            out double xa, out double ya, out double xb, out double yb,
                                            out double xc, out double yc, out double xd, out double yd)
        {
            bool result;
            double ta, tb;
            xa = 0;
            ya = 0;
            xb = 0;
            yb = 0;
            xc = 0;
            yc = 0;
            xd = 0;
            yd = 0;
            // Equal radii give tangents parallel to the centre line, offset by r on each side.
            // Example: centres (0,0) and (10,0) with r=2 give a=(0,2), b=(0,-2), c=(10,2),
            // d=(10,-2). Coincident centres return false.
            if (r1 == r2)
            {
                double dx = x2 - x1;
                double dy = y2 - y1;

                double ds = Math.Sqrt(Sqr(dx) + Sqr(dy));
                if (ds == 0) { return false; }
                dx /= ds;
                dy /= ds;
                xa = x1 - r1 * dy;
                ya = y1 + r1 * dx;
                xb = x1 + r1 * dy;
                yb = y1 - r1 * dx;
                xc = x2 - r2 * dy;
                yc = y2 + r2 * dx;
                xd = x2 + r2 * dy;
                yd = y2 - r2 * dx;
                return true;
            }
            ta = 0;
            tb = 0;
            // Unequal radii are reduced to a circle whose radius is the difference of the two
            // radii. Each angle found is then applied to both circles, so each tangent joins
            // points whose radii point the same way.
            if (r2 > r1) { result = CircleTangent(x1 - x2, y1 - y2, r1 - r2, ref ta, ref tb); }
            else { result = CircleTangent(x2 - x1, y2 - y1, r2 - r1, ref ta, ref tb); }
            if (result)
            {
                xa = x1 + r1 * Math.Cos(ta);
                ya = y1 + r1 * Math.Sin(ta);
                xb = x1 + r1 * Math.Cos(tb);
                yb = y1 + r1 * Math.Sin(tb);
                xc = x2 + r2 * Math.Cos(ta);
                yc = y2 + r2 * Math.Sin(ta);
                xd = x2 + r2 * Math.Cos(tb);
                yd = y2 + r2 * Math.Sin(tb);
            }
            return result;
        }
        /// <summary>
        /// l is the length of each outer tangent, from d² minus the squared radius difference, and
        /// th2 is the tilt of the tangents against the centre line. Example: radii 1 with centres 4
        /// apart give l=4, th2=0, th1=π and an area of 8-π≈4.86, which is the 4 by 2 rectangle less
        /// two half discs.
        /// </summary>
        public static double IncludedArea(double x1, double y1, double r1, double x2, double y2, double r2)
        {
            double rslt;

            try
            {
                // Distance between the two circles
                double d = Math.Sqrt(Sqr(x2 - x1) + Sqr(y2 - y1));

                // Length of the included secant 
                double l = Math.Sqrt(Sqr(d) - Sqr(r1 - r2));

                // Internal angle of included region
                double th2 = Math.Asin(Math.Abs(r1 - r2) / d);

                double th1 = Math.PI - (2 * th2);

                // Calculate total included area 
                rslt = (l * (r1 + r2)) - (0.5 * th1 * Sqr(r1)) - (0.5 * ((2 * Math.PI) - th1) * Sqr(r2));
            }
            catch (Exception) // In case of too small numbers causing divide by zero exceptions
            {
                rslt = 0;
            }
            return (rslt);
        }
        /// <summary>
        /// Sign of the 2D cross product (pi−pj)×(p−pj): true when p lies on or to the left of the
        /// directed line pj→pi.
        /// </summary>
        private static bool PointOutside(T3DVector p, T3DVector pi, T3DVector pj)
        {
            return (pi.X - pj.X) * (p.Y - pj.Y) - ((pi.Y - pj.Y) * (p.X - pj.X)) >= 0;
        }

        private static void swap(List<T3DVector> aHull, int i, int j)
        {
            // looks complicated, but assures that a copy of the object is stored in
            // the array. if we would just set array[i] = array[j], the value of
            // array[i] would be overwritten when j is swapped back ...
            T3DVector temp = aHull[i];
            aHull[i] = aHull[j];
            aHull[j] = temp;
        }

        // ccw returns true if points p3, p2, p1 form a counter-clockwise oriented
        // triangle
        private static bool ccw(List<T3DVector> aHull, int i, int j, int k)
        {
            T3DVector pi = aHull[i];
            T3DVector pj = aHull[j];
            T3DVector pk = aHull[k];

            double ax = pi.X - pj.X;
            double ay = pi.Y - pj.Y;
            double bx = pk.X - pj.X;
            double by = pk.Y - pj.Y;

            // the determinant equals the cross product between the two vectors
            // along the edges of the triangle described by the three input points
            // when bigger than zero, the points form a ccw triangle
            return ax * by - ay * bx <= 0;
        }
        /// <summary>
        /// Adds one point to a hull held as a closed list whose last element repeats the first. The
        /// first point is added twice, the second is inserted before the closing copy, and the
        /// third makes the starting triangle, which ccw orients.
        /// </summary>
        private static void AddPoint(List<T3DVector> aHull, T3DVector p)
        {
            T3DVector addP = new T3DVector(p);
            switch (aHull.Count)
            {
                case 0:
                    {
                        // first point, set up our array
                        aHull.Add(addP);
                        aHull.Add(new T3DVector(addP));
                        break;
                    }
                case 2:
                    {
                        // second point, insert point at second location
                        aHull.Insert(aHull.Count - 1, addP);
                        break;
                    }
                case 3:
                    {
                        int last = aHull.Count - 1;
                        aHull.Insert(last, addP);
                        // third point, we got our starting triangle
                        // the third point can either be on the left or the right of the
                        // thereby defined line between the first and second point

                        // simple ccw check with our new point as p1
                        if (!ccw(aHull, 0, 1, 2))
                        {
                            // point was in the wrong order, so we simply reverse the first two
                            // (because of the third, duplicated point, there are "three" points,
                            // and the third one has to stay because it closes our convex hull)
                            swap(aHull, 1, 2);
                        }
                        break;
                    }
                default:
                    {
                        // a new point, check if we are inside our convex hull
                        // there are multiple algorithms for this, i selected the one
                        // searching linearly on the outline of the hull until the direction of the
                        // gift wrap algorithm changes.
                        // maybe not the fastest one, but definitely the simplest to implement

                        // we scan through every point, and check the inclusion of our point

                        // for the simple convex hull convergence

                        bool prev, first;

                        int ptLower, ptUpper;

                        // prev holds p's side of edge 0, and each later edge is compared with it;
                        // every change of side marks a boundary between edges that give true and
                        // edges that give false.
                        prev = first = PointOutside(addP, aHull[0], aHull[1]);

                        bool bFirst = false;

                        ptLower = ptUpper = -1;

                        // j is recomputed from the live Count, so the scan covers edges i→i+1 up
                        // to the closing copy.
                        for (int i = 1, j = aHull.Count - 1; i < j; ++i, j = aHull.Count - 1)
                        {
                            if (prev != PointOutside(addP, aHull[i], aHull[i + 1]))
                            {
                                prev = !prev;
                                // found a gift wrap direction change
                                if (!bFirst)
                                {
                                    // ptUpper keeps the first side change, and ptLower ends up
                                    // holding the last one.
                                    ptUpper = i;
                                }
                                else
                                {
                                    ptLower = i;
                                }

                                bFirst = true;
                            }
                        }

                        // oh, we are with our point inside the convex hull already
                        // nothing to do here
                        if (!bFirst)
                            break;

                        if (ptLower == -1)
                        {
                            ptLower = 0;
                        }
                        // After this optional swap, the vertices removed below are those whose two
                        // neighbouring edges both gave true from PointOutside, whichever end of
                        // the list they sit at.
                        if (first)
                        {
                            int temp = ptUpper;
                            ptUpper = ptLower;
                            ptLower = temp;
                        }
                        if (ptUpper < ptLower)
                        {
                            // Example: ptUpper=1 and ptLower=4 remove the vertices at 2 and 3 (two
                            // RemoveAt calls at index 2), then insert p at 2.
                            for (int i = ptUpper + 1; i <= ptLower - 1; i++)
                            {
                                aHull.RemoveAt(ptUpper + 1);
                            }
                            aHull.Insert(ptUpper + 1, addP);
                        }
                        else
                        {
                            // Here the run wraps past the closing copy: vertices after ptUpper up
                            // to just before the copy are removed, then those before ptLower, and
                            // p goes in just before the copy.
                            int iend = aHull.Count - 2;
                            for (int i = ptUpper + 1; i <= iend; i++)
                            {
                                aHull.RemoveAt(ptUpper + 1);
                            }
                            for (int i = 0; i < ptLower; i++)
                            {
                                aHull.RemoveAt(0);
                            }
                            int last = aHull.Count - 1;
                            aHull.Insert(last, addP);

                        }
                        int idx = aHull.Count - 1;
                        aHull.RemoveAt(idx);

                        // After the removals the old closing copy may no longer match the first
                        // vertex, so it is replaced with a copy of the new first point.
                        aHull.Add(new T3DVector(aHull[0]));
                        break;
                    }
            }
        }
        /// <summary>
        /// Passes every point of aPoly through AddPoint, then drops the repeated closing point,
        /// leaving aHull as an open list of hull vertices.
        /// </summary>
        public static void CreateConvexHull(List<T3DVector> aPoly, List<T3DVector> aHull)
        {
            aHull.Clear();


            for (int i = 0; i < aPoly.Count; i++)
            {
                AddPoint(aHull, aPoly[i]);
            }
            aHull.RemoveAt(aHull.Count - 1);	// close contour	
        }
        /// <summary>
        /// Signed area by the shoelace form x_i(y_{i+1}−y_{i−1})/2 with wrap-around indices.
        /// Example: (0,0),(1,0),(1,1),(0,1) sums 0+1+1+0=2 and gives 1, while the same square
        /// listed the other way round gives -1.
        /// </summary>
        public static double PolygonArea(List<T3DVector> poly)
        {
            double d = 0;
            for (int i = 0; i < poly.Count; i++)
            {
                d += poly[i].X * (poly[(i + 1) % poly.Count].Y - poly[(i + poly.Count - 1) % poly.Count].Y);
            }
            return d * 0.5;
        }
        /// <summary>
        /// Relative to the centre of mass, picks the vertex furthest toward −X and −Y (largest
        /// −dx−dy) as leftPoint and the one furthest toward +X and −Y (largest dx−dy) as
        /// rightPoint. Only scores above 0 count, so a side with no vertex past the diagonal
        /// through the centre gives -1. Example: centre (0,0) and vertex (−3,−1) score 4 for left
        /// and −2 for right.
        /// </summary>
        public static void FindProfileFloorMarkers(List<T3DVector> coords, out int leftPoint, out int rightPoint)
        {
            var COM = EVGeometricAlgor.CentreOfMass(coords);
            T3DVector lPt = null;
            T3DVector rPt = null;

            double ld = 0;
            double rd = 0;

            foreach (var c in coords)
            {
                var d = new T3DVector(c);
                d.SubVector(COM);
                var r = (-d.X - d.Y);
                if (r > ld)
                {
                    ld = r;
                    lPt = c;
                }
                r = (d.X - d.Y);
                if (r > rd)
                {
                    rd = r;
                    rPt = c;
                }
            }
            leftPoint = -1;
            rightPoint = -1;
            if (lPt != null) { leftPoint = coords.IndexOf(lPt); }
            if (rPt != null) { rightPoint = coords.IndexOf(rPt); }
        }

        /// <summary>
        /// Returns a new list holding aCol's outline offset by Offset, with one point per usable
        /// vertex; aCol itself is left unchanged.
        /// </summary>
        public static List<T3DVector> ExpandPolygon(List<T3DVector> aCol, double Offset)
        {
            List<T3DVector> ipCol = new List<T3DVector>(aCol);
            T3DVector ip;
            // This will clean up any double entries that may crash the contour offset algorithm
            double threshold = MIN_LINE_SEGMENT;
            for (int i = 0; i < ipCol.Count;)
            {
                var v1 = ipCol[i];
                var v2 = ipCol[(i + 1) % ipCol.Count];
                // A vertex closer than MIN_LINE_SEGMENT to the one before it is removed, and the
                // same i is tested again, so a run of near-duplicates collapses to its first
                // point. At the last index the comparison wraps to the first point, which is
                // dropped if it is too close, and the loop then ends. Example: A, A', B with A'
                // 0.005 from A leaves A, B.
                if (EVGeometricAlgor.Distance3D(v1, v2) < threshold)
                {
                    ipCol.RemoveAt((i + 1) % ipCol.Count);
                }
                else
                {
                    i++;
                }
            }
            var OCol = new List<T3DVector>();
            // This reverses when Get2DArea is negative, the opposite of GetInnerContour, so the
            // same right-hand offset from InterceptTwoLinesWithOffset falls on the other side of
            // the outline.
            if (EVGeometricAlgor.Get2DArea(ipCol) < 0) { ipCol.Reverse(); }
            for (int i = 0; i < ipCol.Count; i++)
            {
                if (InterceptTwoLinesWithOffset(ipCol[(i - 1 + ipCol.Count) % ipCol.Count], ipCol[i % ipCol.Count],
                    ipCol[(i + 1) % ipCol.Count], Offset, out ip))
                {
                    OCol.Add(ip);
                }
            }
            return OCol;
        }
    }
}
