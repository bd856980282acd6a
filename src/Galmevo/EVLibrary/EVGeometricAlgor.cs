using System;
using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Plane and space geometry on T3DVector points: distances, angles, polygon area, centre,
    /// orientation and containment, and the closest approach of a point to a line.
    /// Angles are in radians; 2D work uses X and Y only.
    /// </summary>
    public static partial class EVGeometricAlgor
    {
        /// <summary>A point with the parameter Mu of where it lies along a segment (0 at its start, 1 at its end).</summary>
        public class T4DVector : T3DVector
        {
            public double Mu;

            public T4DVector(double x, double y, double z) : base(x, y, z)
            {
            }
        }

        public const double PI = Math.PI;
        public const double PI2 = 2 * Math.PI;
        public const double PI_2 = Math.PI / 2;

        public static double Distance2D(T3DVector a, T3DVector b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public static double Distance3D(T3DVector a, T3DVector b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>The angle brought into [0, 2 pi).</summary>
        public static double LimitAngle(double angle)
        {
            angle %= PI2;
            if (angle < 0) angle += PI2;
            return angle;
        }

        /// <summary>The sum of two angles, in [0, 2 pi).</summary>
        public static double AngleAdd(double a, double b)
        {
            return LimitAngle(a + b);
        }

        /// <summary>Turns (x, y) about (xc, yc) by angle, anticlockwise for a positive angle.</summary>
        public static void RotatePointAroundCentre(double x, double y, double xc, double yc, double angle, out double newX, out double newY)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            double dx = x - xc, dy = y - yc;
            newX = xc + dx * c - dy * s;
            newY = yc + dx * s + dy * c;
        }

        public static double Det3x3(double a11, double a12, double a13, double a21, double a22, double a23, double a31, double a32, double a33)
        {
            return a11 * (a22 * a33 - a23 * a32) - a12 * (a21 * a33 - a23 * a31) + a13 * (a21 * a32 - a22 * a31);
        }

        /// <summary>The signed area of the polygon in plan: positive when its points run anticlockwise.</summary>
        public static double Get2DArea(List<T3DVector> polygon)
        {
            double area = 0;
            for (int i = 0; i < polygon.Count; i++)
            {
                T3DVector p = polygon[i], q = polygon[(i + 1) % polygon.Count];
                area += p.X * q.Y - q.X * p.Y;
            }
            return area / 2;
        }

        public static bool PolygonIsClockwise(List<T3DVector> polygon)
        {
            return Get2DArea(polygon) < 0;
        }

        /// <summary>True when every corner of the polygon turns the same way in plan.</summary>
        public static bool PolygonIsConvex(List<T3DVector> polygon)
        {
            int n = polygon.Count;
            if (n < 4) return true;
            int sign = 0;
            for (int i = 0; i < n; i++)
            {
                T3DVector a = polygon[i], b = polygon[(i + 1) % n], c = polygon[(i + 2) % n];
                double cross = (b.X - a.X) * (c.Y - b.Y) - (b.Y - a.Y) * (c.X - b.X);
                if (Math.Abs(cross) < 1e-12) continue;
                int s = Math.Sign(cross);
                if (sign == 0) sign = s;
                else if (s != sign) return false;
            }
            return true;
        }

        /// <summary>True when c lies to the right of the line from a to b, seen in plan.</summary>
        public static bool IsRight(T3DVector a, T3DVector b, T3DVector c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X) < 0;
        }

        /// <summary>
        /// True when pt lies inside the polygon in plan, or within tol of one of its edges.
        /// </summary>
        public static bool Is2DPtInside(List<T3DVector> polygon, T3DVector pt)
        {
            return Is2DPtInside(polygon, pt, 0);
        }

        public static bool Is2DPtInside(List<T3DVector> polygon, T3DVector pt, double tol)
        {
            int n = polygon.Count;
            if (n < 3) return false;
            bool inside = false;
            for (int i = 0, j = n - 1; i < n; j = i++)
            {
                T3DVector a = polygon[i], b = polygon[j];
                if (DistanceToSegment2D(pt, a, b) <= tol) return true;
                if ((a.Y > pt.Y) != (b.Y > pt.Y)
                    && pt.X < (b.X - a.X) * (pt.Y - a.Y) / (b.Y - a.Y) + a.X)
                    inside = !inside;
            }
            return inside;
        }

        private static double DistanceToSegment2D(T3DVector p, T3DVector a, T3DVector b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double len2 = dx * dx + dy * dy;
            double t = len2 > 0 ? ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2 : 0;
            t = Math.Max(0, Math.Min(1, t));
            double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        /// <summary>The mean of the points.</summary>
        public static T3DVector Centroid(List<T3DVector> points)
        {
            var c = new T3DVector(0, 0, 0);
            if (points.Count == 0) return c;
            foreach (var p in points)
                c.AddOffset(p.X, p.Y, p.Z);
            c.Scale(1.0 / points.Count);
            return c;
        }

        /// <summary>
        /// The centre of the area the polygon encloses in plan, at the points' mean Z; the mean of
        /// the points when the polygon has no area.
        /// </summary>
        public static T3DVector CentreOfMass(List<T3DVector> polygon)
        {
            T3DVector mean = Centroid(polygon);
            double area = Get2DArea(polygon);
            if (Math.Abs(area) < 1e-12) return mean;
            double cx = 0, cy = 0;
            for (int i = 0; i < polygon.Count; i++)
            {
                T3DVector p = polygon[i], q = polygon[(i + 1) % polygon.Count];
                double f = p.X * q.Y - q.X * p.Y;
                cx += (p.X + q.X) * f;
                cy += (p.Y + q.Y) * f;
            }
            return new T3DVector(cx / (6 * area), cy / (6 * area), mean.Z);
        }

        /// <summary>
        /// Projects pt onto the line through p1 and p2: result gets the foot, ratio its place
        /// along p1-p2 (0 at p1, 1 at p2, outside 0..1 beyond the ends). Returns the distance
        /// from pt to the foot.
        /// </summary>
        public static double FindClosestApproach3D(T3DVector pt, T3DVector p1, T3DVector p2, T3DVector result, out double ratio)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y, dz = p2.Z - p1.Z;
            double len2 = dx * dx + dy * dy + dz * dz;
            ratio = len2 > 0 ? ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy + (pt.Z - p1.Z) * dz) / len2 : 0;
            result.AssignValues(p1.X + ratio * dx, p1.Y + ratio * dy, p1.Z + ratio * dz);
            return Distance3D(pt, result);
        }

        /// <summary>
        /// As FindClosestApproach3D, but the foot is kept on the segment (ratio in 0..1).
        /// </summary>
        public static double FindClosestApproachSegment(T3DVector pt, T3DVector p1, T3DVector p2, T3DVector result)
        {
            return FindClosestApproachSegment(pt, p1, p2, result, out _);
        }

        public static double FindClosestApproachSegment(T3DVector pt, T3DVector p1, T3DVector p2, T3DVector result, out double ratio)
        {
            FindClosestApproach3D(pt, p1, p2, result, out ratio);
            if (ratio < 0 || ratio > 1)
            {
                ratio = Math.Max(0, Math.Min(1, ratio));
                result.AssignValues(p1.X + ratio * (p2.X - p1.X), p1.Y + ratio * (p2.Y - p1.Y), p1.Z + ratio * (p2.Z - p1.Z));
            }
            return Distance3D(pt, result);
        }

        /// <summary>Removes each point lying within tol of the point kept before it.</summary>
        public static void RemoveDuplicates(List<T3DVector> points, double tol)
        {
            int i = 1;
            while (i < points.Count)
            {
                if (Distance3D(points[i - 1], points[i]) <= tol)
                    points.RemoveAt(i);
                else
                    i++;
            }
        }

        /// <summary>
        /// Splits the closed polygon's edges by inserting points until no edge is longer than
        /// spacing.
        /// </summary>
        public static void SetPolygonMinSpacing(List<T3DVector> polygon, double spacing)
        {
            if (spacing <= 0) return;
            int i = 0;
            while (i < polygon.Count && polygon.Count > 1)
            {
                T3DVector a = polygon[i], b = polygon[(i + 1) % polygon.Count];
                double len = Distance3D(a, b);
                int parts = (int)Math.Ceiling(len / spacing);
                for (int k = 1; k < parts; k++)
                    polygon.Insert(i + k, T3DVector.FindIntermediate(a, b, (double)k / parts));
                i += Math.Max(parts, 1);
            }
        }

        /// <summary>Length along the points, first to last.</summary>
        public static double Get3DLength(IEnumerable<T3DVector> points)
        {
            double len = 0;
            T3DVector prev = null;
            foreach (T3DVector p in points)
            {
                if (prev != null) len += Distance3D(prev, p);
                prev = p;
            }
            return len;
        }

        /// <summary>Length round the points and back to the first.</summary>
        public static double Get3DPerimeter(IList<T3DVector> points)
        {
            double len = Get3DLength(points);
            if (points.Count > 2) len += Distance3D(points[points.Count - 1], points[0]);
            return len;
        }

        /// <summary>Distance from p to the (endless) line through a and b.</summary>
        public static double DistancePointToLine(T3DVector p, T3DVector a, T3DVector b)
        {
            return FindClosestApproach3D(p, a, b, new T3DVector(), out _);
        }

        /// <summary>Distance from p to the segment a-b.</summary>
        public static double DistancePointToLineSegment(T3DVector p, T3DVector a, T3DVector b)
        {
            return FindClosestApproachSegment(p, a, b, new T3DVector(), out _);
        }

        /// <summary>The mean of the points.</summary>
        public static T3DVector Centre3D(List<T3DVector> points)
        {
            return Centroid(points);
        }

        /// <summary>The centre of the area the polygon encloses in plan.</summary>
        public static T3DVector Get2DPolygonCentroid(List<T3DVector> polygon)
        {
            return CentreOfMass(polygon);
        }

        /// <summary>
        /// Points of a circle of the radius round the origin, in the plane square to the axis
        /// (the XY plane for a zero axis), segments points a turn.
        /// </summary>
        public static List<T3DVector> GetCirclePoints(T3DVector axis, double radius, int segments)
        {
            T3DVector n = axis.Magnitude() > 1e-12 ? axis.Normalized() : new T3DVector(0, 0, 1);
            T3DVector u = Math.Abs(n.Z) < 0.9 ? n.CrossProduct(new T3DVector(0, 0, 1)) : n.CrossProduct(new T3DVector(1, 0, 0));
            u.Normalize();
            T3DVector v = n.CrossProduct(u);
            var pts = new List<T3DVector>(segments);
            for (int i = 0; i < segments; i++)
            {
                double a = 2 * Math.PI * i / segments;
                double c = radius * Math.Cos(a), s = radius * Math.Sin(a);
                pts.Add(new T3DVector(c * u.X + s * v.X, c * u.Y + s * v.Y, c * u.Z + s * v.Z));
            }
            return pts;
        }
    
        /// <summary>
        /// The plane nearest the points (least squares square to the plane): its unit normal and
        /// the points' centroid, which lies on it. The normal points up where the plane is not
        /// vertical.
        /// </summary>
        public static void OrthogonalPlaneFit(List<T3DVector> points, out T3DVector normal, out T3DVector pointOnPlane)
        {
            int n = points.Count;
            double cx = 0, cy = 0, cz = 0;
            foreach (T3DVector p in points) { cx += p.X; cy += p.Y; cz += p.Z; }
            if (n > 0) { cx /= n; cy /= n; cz /= n; }
            pointOnPlane = new T3DVector(cx, cy, cz);
            double xx = 0, xy = 0, xz = 0, yy = 0, yz = 0, zz = 0;
            foreach (T3DVector p in points)
            {
                double dx = p.X - cx, dy = p.Y - cy, dz = p.Z - cz;
                xx += dx * dx; xy += dx * dy; xz += dx * dz;
                yy += dy * dy; yz += dy * dz; zz += dz * dz;
            }
            // The normal is the direction of least spread: solved with the axis whose
            // determinant is largest held at 1.
            double detX = yy * zz - yz * yz, detY = xx * zz - xz * xz, detZ = xx * yy - xy * xy;
            double max = Math.Max(detX, Math.Max(detY, detZ));
            if (max <= 0)
                normal = new T3DVector(0, 0, 1);
            else if (max == detX)
                normal = new T3DVector(detX, xz * yz - xy * zz, xy * yz - xz * yy);
            else if (max == detY)
                normal = new T3DVector(xz * yz - xy * zz, detY, xy * xz - yz * xx);
            else
                normal = new T3DVector(xy * yz - xz * yy, xy * xz - yz * xx, detZ);
            normal.Normalize();
            if (normal.Z < 0 || (normal.Z == 0 && (normal.Y < 0 || (normal.Y == 0 && normal.X < 0))))
                normal.Scale(-1);
        }


        /// <summary>The convex hull of the points in plan (X, Y), anticlockwise, without collinear points.</summary>
        public static List<T3DVector> CreateConvexHull(IEnumerable<T3DVector> points)
        {
            List<T3DVector> result = new List<T3DVector>();
            CreateConvexHull(points, result);
            return result;
        }

        /// <summary>Fills result (cleared first) with the convex hull of the points in plan, anticlockwise (monotone chain).</summary>
        public static void CreateConvexHull(IEnumerable<T3DVector> points, List<T3DVector> result)
        {
            List<T3DVector> pts = new List<T3DVector>();
            foreach (T3DVector p in points)
                if (p != null) pts.Add(p);
            pts.Sort((p, q) => p.X != q.X ? p.X.CompareTo(q.X) : p.Y.CompareTo(q.Y));
            result.Clear();
            if (pts.Count < 3)
            {
                result.AddRange(pts);
                return;
            }
            T3DVector[] hull = new T3DVector[2 * pts.Count];
            int k = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                while (k >= 2 && Cross2D(hull[k - 2], hull[k - 1], pts[i]) <= 0) k--;
                hull[k++] = pts[i];
            }
            for (int i = pts.Count - 2, lower = k + 1; i >= 0; i--)
            {
                while (k >= lower && Cross2D(hull[k - 2], hull[k - 1], pts[i]) <= 0) k--;
                hull[k++] = pts[i];
            }
            for (int i = 0; i < k - 1; i++)
                result.Add(hull[i]);
        }

        private static double Cross2D(T3DVector o, T3DVector a, T3DVector b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        /// <summary>
        /// The plane z = a + b*x + c*y fitting the points by least squares in Z. False when fewer than
        /// three points or when they do not span a plane in plan (all in a line).
        /// </summary>
        public static bool CalcLeastSquaresPlane(IEnumerable<T3DVector> points, out double a, out double b, out double c)
        {
            a = b = c = 0;
            double n = 0, sx = 0, sy = 0, sz = 0, sxx = 0, sxy = 0, syy = 0, sxz = 0, syz = 0;
            foreach (T3DVector p in points)
            {
                n++; sx += p.X; sy += p.Y; sz += p.Z;
                sxx += p.X * p.X; sxy += p.X * p.Y; syy += p.Y * p.Y;
                sxz += p.X * p.Z; syz += p.Y * p.Z;
            }
            if (n < 3)
                return false;
            // Centred sums keep the system well conditioned for mine coordinates.
            double mx = sx / n, my = sy / n, mz = sz / n;
            double cxx = sxx - n * mx * mx, cxy = sxy - n * mx * my, cyy = syy - n * my * my;
            double cxz = sxz - n * mx * mz, cyz = syz - n * my * mz;
            double det = cxx * cyy - cxy * cxy;
            if (Math.Abs(det) < 1e-12 * Math.Max(1, cxx * cyy))
                return false;
            b = (cxz * cyy - cyz * cxy) / det;
            c = (cyz * cxx - cxz * cxy) / det;
            a = mz - b * mx - c * my;
            return true;
        }

        /// <summary>
        /// The distance in plan from origin along the ray of direction (cos, sin) to the nearest
        /// segment of the polyline through the points it meets; double.MaxValue when it meets none.
        /// </summary>
        public static double DistanceToIntercept(IList<T3DVector> points, T3DVector origin, double cos, double sin)
        {
            double best = double.MaxValue;
            for (int i = 0; i + 1 < points.Count; i++)
            {
                T3DVector p = points[i], q = points[i + 1];
                double ex = q.X - p.X, ey = q.Y - p.Y;
                double denom = cos * ey - sin * ex;
                if (Math.Abs(denom) < 1e-12)
                    continue;
                double wx = p.X - origin.X, wy = p.Y - origin.Y;
                double t = (wx * ey - wy * ex) / denom;   // along the ray
                double u = (wx * sin - wy * cos) / denom; // along the segment
                if (t >= 0 && u >= 0 && u <= 1 && t < best)
                    best = t;
            }
            return best;
        }
        /// <summary>
        /// The signed area of the polygon projected onto the plane with the given normal (any length):
        /// positive when it winds anticlockwise seen from the side the normal points to.
        /// </summary>
        public static double Get3DArea(IList<T3DVector> polygon, T3DVector normal)
        {
            return Get3DArea(polygon, normal.X, normal.Y, normal.Z);
        }

        /// <summary>The signed area of the polygon projected onto the plane normal to the vector's direction.</summary>
        public static double Get3DArea(IList<T3DVector> polygon, PolarVector normal)
        {
            return Get3DArea(polygon, normal.a, normal.b, normal.c);
        }

        private static double Get3DArea(IList<T3DVector> polygon, double nx, double ny, double nz)
        {
            double len = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            if (polygon.Count < 3 || len == 0)
                return 0;
            T3DVector o = polygon[0];
            double sx = 0, sy = 0, sz = 0;
            for (int i = 1; i + 1 < polygon.Count; i++)
            {
                double ux = polygon[i].X - o.X, uy = polygon[i].Y - o.Y, uz = polygon[i].Z - o.Z;
                double vx = polygon[i + 1].X - o.X, vy = polygon[i + 1].Y - o.Y, vz = polygon[i + 1].Z - o.Z;
                sx += uy * vz - uz * vy; sy += uz * vx - ux * vz; sz += ux * vy - uy * vx;
            }
            return (sx * nx + sy * ny + sz * nz) / (2 * len);
        }
        /// <summary>
        /// Fills result (cleared first) with the closed polygon whose edges lie offset in plan from
        /// the polygon's: a positive offset moves them inward, a negative one outward, whichever way
        /// the points run. Each corner keeps its Z; corners are mitred.
        /// </summary>
        public static void FindPolygonByOffset(List<T3DVector> polygon, List<T3DVector> result, double offset)
        {
            result.Clear();
            int n = polygon.Count;
            if (n < 3)
                return;
            // The left normal of an anticlockwise polygon points inward.
            double side = Get2DArea(polygon) >= 0 ? 1 : -1;
            for (int i = 0; i < n; i++)
            {
                T3DVector prev = polygon[(i + n - 1) % n], cur = polygon[i], next = polygon[(i + 1) % n];
                double n1x, n1y, n2x, n2y;
                InwardNormal(prev, cur, side, out n1x, out n1y);
                InwardNormal(cur, next, side, out n2x, out n2y);
                double denom = 1 + n1x * n2x + n1y * n2y;
                double mx, my;
                if (denom < 1e-6)
                {
                    mx = n1x; my = n1y;
                }
                else
                {
                    mx = (n1x + n2x) / denom; my = (n1y + n2y) / denom;
                }
                result.Add(new T3DVector(cur.X + offset * mx, cur.Y + offset * my, cur.Z));
            }
        }

        private static void InwardNormal(T3DVector a, T3DVector b, double side, out double nx, out double ny)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            if (len == 0)
            {
                nx = ny = 0;
                return;
            }
            nx = -dy / len * side;
            ny = dx / len * side;
        }
    }
}
