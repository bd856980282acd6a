using System;

namespace Galmevo.EVLibrary
{
    /// <summary>Plane vector helpers on plain coordinates.</summary>
    public static class EVVectorLib
    {
        /// <summary>
        /// Whether segment (x1,y1)-(x2,y2) meets segment (x3,y3)-(x4,y4); t gets the place of the
        /// crossing along the first segment (0 at its start, 1 at its end). Parallel segments
        /// (cross product within tol) do not meet.
        /// </summary>
        public static bool LineIntersection(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double tol, ref double t)
        {
            double dx1 = x2 - x1, dy1 = y2 - y1, dx2 = x4 - x3, dy2 = y4 - y3;
            double denom = dx1 * dy2 - dy1 * dx2;
            if (Math.Abs(denom) <= tol) return false;
            double s = ((x3 - x1) * dy2 - (y3 - y1) * dx2) / denom;
            double u = ((x3 - x1) * dy1 - (y3 - y1) * dx1) / denom;
            if (s < -tol || s > 1 + tol || u < -tol || u > 1 + tol) return false;
            t = s;
            return true;
        }

        /// <summary>
        /// Whether the full lines through (x1,y1)-(x2,y2) and (x3,y3)-(x4,y4) meet; t gets the place
        /// of the crossing along the first (0 at its first point, 1 at its second, any value).
        /// Parallel lines do not meet.
        /// </summary>
        public static bool LineIntersectionExt(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, ref double t)
        {
            double dx1 = x2 - x1, dy1 = y2 - y1, dx2 = x4 - x3, dy2 = y4 - y3;
            double denom = dx1 * dy2 - dy1 * dx2;
            if (Math.Abs(denom) < 1e-12) return false;
            t = ((x3 - x1) * dy2 - (y3 - y1) * dx2) / denom;
            return true;
        }

        /// <summary>The angle (radians) brought into [0, 2 pi).</summary>
        public static double LimitAngleRange2PI(this double angle)
        {
            return EVGeometricAlgor.LimitAngle(angle);
        }
    }
}
