using System;

namespace Galmevo.WinForms
{
    //! Class to represent a 3D line
    public class Line3D
    {
        //! Default tolerance for checking if line segment is nominally linear
        public const double DEFAULT_TOL = 1.0e-6;

        #region Attributes

        protected Point3D _Start;
        protected Point3D _End;

        #endregion //Attributes

        #region Properties

        //! set or get start point
        public Point3D Start { get { return _Start; } set { _Start = value; } }

        //! set or get end point
        public Point3D End { get { return _End; } set { _End = value; } }

        #endregion //Properties

        #region Constructors

        //! Default constructor
        public Line3D()
        {
            _Start = new Point3D();
            _End = new Point3D();
        }

        //! constructor
        public Line3D(Point3D start, Point3D end)
        {
            // Copies the points, so later changes to start or end do not affect this line.
            _Start = new Point3D(start);
            _End = new Point3D(end);
        }

        //! constructor
        public Line3D(int x1, int y1, int z1, int x2, int y2, int z2)
        {
            _Start = new Point3D(x1, y1, z1);
            _End = new Point3D(x2, y2, z2);
        }

        //! constructor
        public Line3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            _Start = new Point3D(x1, y1, z1);
            _End = new Point3D(x2, y2, z2);
        }

        //! constructor
        public Line3D(double x, double y, double z, double bearing)
        {
            _Start = new Point3D(x, y, z);
            // The bearing is measured clockwise from +Y: X uses sin and Y uses cos. This gives a
            // unit-length horizontal line. For example, a bearing of pi/2 gives an end point of
            // (x+1, y, z).
            _End = new Point3D((x + Math.Sin(bearing)), (y + Math.Cos(bearing)), z);
        }

        //! constructor
        public Line3D(double x, double y, double z, double bearing, double elevation)
        {
            _Start = new Point3D(x, y, z);
            // A unit vector with elevation above the XY plane. Elevation pi/2 points straight up
            // along +Z.
            _End = new Point3D((x + Math.Sin(bearing) * Math.Cos(elevation)), (y + Math.Cos(bearing) * Math.Cos(elevation)), (z + Math.Sin(elevation)));
        }

        //! constructor
        public Line3D(Point3D point, double bearing, double elevation)
        {
            _Start = new Point3D(point);
            _End = new Point3D((_Start.X + Math.Sin(bearing) * Math.Cos(elevation)), (_Start.Y + Math.Cos(bearing) * Math.Cos(elevation)), (_Start.Z + Math.Sin(elevation)));
        }

        //! constructor
        public Line3D(Point3D point, double distance, double bearing, double elevation)
        {
            _Start = new Point3D(point);
            _End = new Point3D((_Start.X + distance * Math.Sin(bearing) * Math.Cos(elevation)), (_Start.Y + distance * Math.Cos(bearing) * Math.Cos(elevation)), (_Start.Z + distance * Math.Sin(elevation)));
        }

        //! constructor
        public Line3D(Point3D point, double distance, double x, double y, double z)
        {
            _Start = new Point3D(point);
            // The end point is start + distance*(x,y,z). Its length only equals distance when
            // (x,y,z) has unit length.
            _End = new Point3D((_Start.X + distance * x), (_Start.Y + distance * y), (_Start.Z + distance * z));
        }

        //! check for intersection with another line (done in 2d)
        public static bool Intersection2D(Line3D line1, Line3D line2, out Point3D intersection)
        {
            intersection = null;
            double lambda;
            double mu;
            var res = Intersection2D(line1, line2, out lambda, out mu);
            if (res)
            {
                intersection = line1.FindIntermediate(lambda);
            }
            return res;
        }


        //! check for intermediate intersection with another line (done in 2d)
        public static bool InternalIntersection2D(Line3D line1, Line3D line2, out Point3D intersection)
        {
            return InternalIntersection2D(line1, line2, out intersection, DEFAULT_TOL);
        }

        //! check for intermediate intersection with another line (done in 2d)
        public static bool InternalIntersection2D(Line3D line1, Line3D line2, out Point3D intersection, double tol)
        {
            intersection = null;
            double lambda;
            double mu;
            var res = Intersection2D(line1, line2, out lambda, out mu);
            if (res)
            {
                intersection = line1.FindIntermediate(lambda);
            }
            // Both parameters must lie within [0,1], widened by tol, so the crossing falls on both
            // segments. intersection is still set for crossings outside the segments.
            return res && ((lambda > -tol) && (lambda < 1.0 + tol) && (mu > -tol) && (mu < 1.0 + tol));
        }

        //! check if two lines overlap (done in 2D - does not check that there is an intersection)
        public static bool CheckOverlap2D(Line3D line1, Line3D line2)
        {
            if (line1 == null) throw new ArgumentNullException("Line3D.CheckOverlap2D Null line1 parameter");
            if (line2 == null) throw new ArgumentNullException("Line3D.CheckOverlap2D Null line2 parameter");

            // Compares only the X and Y ranges of the endpoints. It returns true when none of the
            // listed ordering cases match.
            var over = (line1._Start.X >= line1._End.X) && (line2._Start.X <= line2._End.X) && (line2._Start.X > line1._Start.X)
                || (line1._Start.X >= line1._End.X) && (line2._End.X < line2._Start.X) && (line2._End.X > line1._Start.X)
                || (line1._End.X >= line1._Start.X) && (line2._Start.X <= line2._End.X) && (line2._Start.X > line1._End.X)
                || (line1._End.X >= line1._Start.X) && (line2._End.X < line2._Start.X) && (line2._End.X > line1._End.X)
                || (line1._Start.Y >= line1._End.Y) && (line2._Start.Y <= line2._End.Y) && (line2._Start.Y > line1._Start.Y)
                || (line1._Start.Y >= line1._End.Y) && (line2._End.Y < line2._Start.Y) && (line2._End.Y > line1._Start.Y)
                || (line1._End.Y >= line1._Start.Y) && (line2._Start.Y <= line2._End.Y) && (line2._Start.Y > line1._End.Y)
                || (line1._End.Y >= line1._Start.Y) && (line2._End.Y < line2._Start.Y) && (line2._End.Y > line1._End.Y)
                || (Math.Max(line2._Start.X, line2._End.X) < Math.Min(line1._Start.X, line1._End.X))
                || (Math.Max(line2._Start.Y, line2._End.Y) < Math.Min(line1._Start.Y, line1._End.Y));
            return !over;
        }

        //! check for intersection with another line (done in 2D)
        public static bool Intersection2D(Line3D line1, Line3D line2, out double lambda, out double mu)
        {
            if (line1 == null) throw new ArgumentNullException("Line3D.Intersection2D Null line1 parameter");
            if (line2 == null) throw new ArgumentNullException("Line3D.Intersection2D Null line2 parameter");

            // Sentinel values are left in place when the lines are parallel or degenerate and
            // false is returned.
            lambda = -1.0e6;
            mu = -1.0e6;

            var den = (line1._End.X - line1._Start.X) * (line2._End.Y - line2._Start.Y) - (line2._End.X - line2._Start.X) * (line1._End.Y - line1._Start.Y);
            // An exact zero test, so nearly parallel lines give very large lambda and mu instead
            // of failing.
            if (den == 0.0) return false;

            // Solves start1 + lambda*d1 = start2 + mu*d2 in X and Y by Cramer's rule. Z is
            // ignored.
            lambda = ((line2._Start.X - line1._Start.X) * (line2._End.Y - line2._Start.Y) - (line2._End.X - line2._Start.X) * (line2._Start.Y - line1._Start.Y)) / den;
            mu = ((line2._Start.X - line1._Start.X) * (line1._End.Y - line1._Start.Y) - (line1._End.X - line1._Start.X) * (line2._Start.Y - line1._Start.Y)) / den;
            return true;
        }

        #endregion //Constructors

        #region Methods

        //! returns the horizontal angle of the line segment from the "north"
        public double HorizontalAngle()
        {
            // The arguments are (dx, dy), so 0 is +Y and the angle grows toward +X. This matches
            // the bearing used by the constructors.
            return Math.Atan2(DeltaX(), DeltaY());
        }

        //! returns the vertical angle of the line segment from the "vertical"
        public double VerticalAngle()
        {
            // Measured from +Z. 0 means straight up, pi/2 means horizontal, and pi means straight
            // down.
            return Math.Atan2(Math.Sqrt(Math.Pow(DeltaX(), 2.0) + Math.Pow(DeltaY(), 2.0)), DeltaZ());
        }

        //! return change of x over the line
        public double DeltaX()
        {
            return _End.X - _Start.X;
        }

        //! return change of y over the line
        public double DeltaY()
        {
            return _End.Y - _Start.Y;
        }

        //! return change of z over the line
        public double DeltaZ()
        {
            return _End.Z - _Start.Z;
        }

        //! return the cosine of the line segment with the x axis
        public double CosineX()
        {
            // A zero-length line gives 0 for every cosine rather than dividing by zero.
            var l = Length();
            if (l != 0.0)
            {
                return DeltaX() / l;
            }
            return 0.0;
        }

        //! return the cosine of the line segment with the y axis
        public double CosineY()
        {
            var l = Length();
            if (l != 0.0)
            {
                return DeltaY() / l;
            }
            return 0.0;
        }

        //! return the cosine of the line segment with the z axis
        public double CosineZ()
        {
            var l = Length();
            if (l != 0.0)
            {
                return DeltaZ() / l;
            }
            return 0.0;
        }

        //! return the length of the line segment
        public double Length()
        {
            double x = DeltaX();
            double y = DeltaY();
            double z = DeltaZ();
            return Math.Sqrt(x * x + y * y + z * z);
        }

        //! Find a point at a defined lamda in the othogonal projection of the line
        public Point3D FindIntermediate(double lamda)
        {
            // lamda 0 returns Start and 1 returns End. Values outside that range extrapolate along
            // the line.
            return new Point3D(_Start.X + lamda * (_End.X - _Start.X), _Start.Y + lamda * (_End.Y - _Start.Y), _Start.Z + lamda * (_End.Z - _Start.Z));
        }

        ///*! @param  p A point to check
        // *  @return true if the point is in the line segment (to a tolerance) */
        public bool IsPointOnLineSegment(Point3D p, double tol)
        {
            Point3D line = new Point3D(_End);
            line.Subtract(_Start);

            Point3D point = new Point3D(p);
            point.Subtract(_Start);

            var lineMag = line.Magnitude();
            var pointMag = point.Magnitude();

            // if the line segment has zero length then check if the point is also zero length
            if (lineMag < 1e-2)
            {
                // The fixed 1e-2 threshold applies here regardless of tol.
                return pointMag < 1e-2;
            }

            // check if point is orthogonal to line segment
            var cross = point.CrossProduct(line);
            // |p x L| / |L| is the perpendicular distance from p to the infinite line.
            if (cross.Magnitude() / line.Magnitude() > tol)
            {
                return false;
            }

            // check if projection of point onto the line is positive and does not extend past the line segmetn
            var dot = line.DotProduct(point);
            if (dot < 0) return false;
            // dot/|L| is the projection length along the line. It must be under |L|, so End itself
            // is excluded but Start is included.
            return (dot / lineMag) < lineMag;
        }

        //! Return true if the point is to the left of the line
        public bool IsPointToLeft(Point3D p)
        {
            // Uses only X and Z: the sign of the 2D cross product in the XZ plane. Points exactly
            // on the line return false.
            return (((_Start.Z - p.Z) * (_End.X - p.X)) - ((_Start.X - p.X) * (_End.Z - p.Z))) < 0;
        }

        #endregion //Methods
    }
}
