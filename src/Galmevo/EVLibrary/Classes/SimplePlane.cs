using System;

namespace Galmevo.EVLibrary.Classes
{
    public class SimplePlane
    {
        readonly T3DVector _Normal;
        readonly T3DVector _PointOnPlane;

        public SimplePlane(T3DVector normal, T3DVector pointOnPlane)
        {
            _Normal = normal;
            _PointOnPlane = pointOnPlane;
        }

        /// <summary>
        /// Plane a*x+b*y+c*z+d=0; the reference point is taken on the axis with the first non-zero
        /// coefficient from z, y, x; e.g. c=2, d=-4 gives (0,0,2).
        /// </summary>
        public SimplePlane(double a, double b, double c, double d):this(new T3DVector(a,b,c), new T3DVector())
        {
            if (Math.Abs(c) > Epsilon)
            {
                _PointOnPlane = new T3DVector(0, 0, -d / c);
            }
            else if (Math.Abs(b) > Epsilon)
            {
                _PointOnPlane = new T3DVector(0, -d / b, 0);
            }
            else
            {
                _PointOnPlane = new T3DVector(-d / a, 0, 0);
            }
        }

        /// <summary>
        /// The normal is not normalised and follows the winding order of the three points.
        /// </summary>
        public SimplePlane(T3DVector p1, T3DVector p2, T3DVector p3)
        {
            _Normal = T3DVector.CrossProduct(p2 - p1, p3 - p1);
            _PointOnPlane = p1;
        }

        public T3DVector Normal
        { get { return _Normal; } }

        public T3DVector PointOnPlane
        { get { return _PointOnPlane; } }

        /// <summary>
        /// The d of the plane equation, so Normal.point + D = 0 for points on the plane.
        /// </summary>
        public double D
        {
            get { return -T3DVector.DotProduct(_Normal, _PointOnPlane); }
        }

        /// <summary>
        /// Moves p onto the plane along Z, changing p itself; returns false for a vertical plane,
        /// which has no single height.
        /// </summary>
        public bool DrapePointVertically(T3DVector p)
        {
            if (Math.Abs(_Normal.Z) < 0.00001)
                return false;

            var q = p - _PointOnPlane;

            var A = _Normal.X;
            var B = _Normal.Y;
            var C = _Normal.Z;
            var D = 0;

            q.Z = (D - A * q.X - B * q.Y) / C;
            p.Z = q.Z + _PointOnPlane.Z;

            return true;
        }

        /// <summary>
        /// Gives two unit vectors in the plane, a level one and a steepest one; a horizontal plane
        /// gives X and Y.
        /// </summary>
        public void FindTwoOrthogonalVectors(out T3DVector v1, out T3DVector v2)
        {
            // first vector : cross product with z-axis
            var A = _Normal.X;
            var B = _Normal.Y;
            var C = _Normal.Z;

            var denom = A * A + B * B;

            if (Math.Abs(denom) < 0.00001)
            {
                v1 = T3DVector.XUnitVector;
                v2 = T3DVector.YUnitVector;
                return;
            }
            v1 = new T3DVector(B, -A, 0).Normalized();
            // second : cross product of v1 and normal
            v2 = Math.Abs(C) < 0.00001 ? new T3DVector(0, 0, -1) : new T3DVector(A, B, -denom / C).Normalized();
        }

        /// <summary>
        /// The direction of steepest slope within the plane, not normalised; null for a horizontal
        /// plane.
        /// </summary>
        public T3DVector SteepestSlope
        {
            get
            {
                var A = _Normal.X;
                var B = _Normal.Y;
                var C = _Normal.Z;
                var denom = A * A + B * B;

                if (Math.Abs(denom) < 0.00001)
                {
                    return null; // no slope cost this is horizontal
                }

                return Math.Abs(C) < 0.00001 ? new T3DVector(0, 0, -1) : new T3DVector(A, B, -denom / C);
            }
        }

        /// <summary>
        /// A level direction within the plane, not normalised; null for a horizontal plane.
        /// </summary>
        public T3DVector ZeroSlope
        {
            get
            {
                var A = _Normal.X;
                var B = _Normal.Y;
                var C = _Normal.Z;
                var denom = A * A + B * B;

                if (Math.Abs(denom) < 0.00001)
                {
                    return null; // no slope cost this is horizontal
                }

                return new T3DVector(B, -A, 0);
            }
        }

        public T3DVector ProjectPointOnPlane(T3DVector p)
        {
            // Dividing by |n|^2 lets the normal have any length.
            double t = T3DVector.DotProduct(p - _PointOnPlane, _Normal) / T3DVector.DotProduct(_Normal, _Normal);
            return p - t * _Normal;
        }

        public double DistancePointToPlane(T3DVector p)
        {
            // Signed: positive on the side the normal points to.
            return T3DVector.DotProduct(p - _PointOnPlane, _Normal) / (_Normal.Magnitude());
        }

        public int Intersect3DPlane(SimplePlane plane, out T3DVector pointOnLine, out T3DVector lineVector)
        {
            int result = intersect3D_2Planes(this, plane, out pointOnLine, out lineVector);
            return result;
        }

        public int Intersect3DSegment(T3DVector p0, T3DVector p1, bool inSegmentOnly, out T3DVector intP)
        {
            int result = intersect3D_SegmentPlane(p0, p1, this, inSegmentOnly, out intP);

            return result;
        }

        /// <summary>
        /// Returns INTERSECT with a point and direction, or DISJOINT/COINCIDE with pointOnLine null
        /// for parallel planes.
        /// </summary>
        static int intersect3D_2Planes(SimplePlane plane1, SimplePlane plane2, out T3DVector pointOnLine, out T3DVector lineVector)
        {
            lineVector = T3DVector.CrossProduct(plane1.Normal, plane2.Normal);

            double ax = lineVector.X >= 0 ? lineVector.X : -lineVector.X;
            double ay = lineVector.Y >= 0 ? lineVector.Y : -lineVector.Y;
            double az = lineVector.Z >= 0 ? lineVector.Z : -lineVector.Z;

            // test if the two planes are parallel
            if (ax + ay + az < 0.00001)
            {
                // Plane1 and Plane2 are near parallel
                // Test if disjoint or coincide
                pointOnLine = null;
                T3DVector v = plane2.PointOnPlane - plane1.PointOnPlane;
                if (T3DVector.DotProduct(plane1.Normal, v) != 0)   // Plane1.n and Plane2.n are parallel
                    return DISJOINT;       // they are two distinct planes = no intersection
                else
                    return COINCIDE;       // they are the same plane
            }

            // Plane1 and Plane2 intersect in a line
            // next set pointOnLine to a point on the intersection line
            // and direction to the direction of the intersection line

            // first determine the largest direction coordinate
            int maxc;           // max coordinate
            // Setting the coordinate of largest magnitude to zero keeps the division below as far
            // from zero as possible.
            if (ax > ay)
            {
                if (ax > az)
                    maxc = 1;
                else
                    maxc = 3;
            }
            else
            {
                if (ay > az)
                    maxc = 2;
                else
                    maxc = 3;
            }

            double d1 = plane1.D; // - Plane1.n * Plane1.point;
            double d2 = plane2.D; // - Plane2.n * Plane2.point;

            // next, to get a point on the intersect line
            // zero the max coord, and solve for the other two

            switch (maxc)
            {           // select max coordinate
                case 1:                    // intersect with x=0
                    pointOnLine = new T3DVector(0, (d2 * plane1.Normal.Z - d1 * plane2.Normal.Z) / lineVector.X, (d1 * plane2.Normal.Y - d2 * plane1.Normal.Y) / lineVector.X);
                    break;
                case 2:                    // intersect with y=0
                    pointOnLine = new T3DVector((d1 * plane2.Normal.Z - d2 * plane1.Normal.Z) / lineVector.Y, 0, (d2 * plane1.Normal.X - d1 * plane2.Normal.X) / lineVector.Y);
                    break;
                case 3:                    // intersect with z=0
                default:
                    pointOnLine = new T3DVector((d2 * plane1.Normal.Y - d1 * plane2.Normal.Y) / lineVector.Z, (d1 * plane2.Normal.X - d2 * plane1.Normal.X) / lineVector.Z, 0);
                    break;
            }

            return INTERSECT;
        }

        /// <summary>
        /// Returns INTERSECT with intP = p0 + s*(p1-p0); with inSegmentOnly, s outside 0..1 gives
        /// null.
        /// </summary>
        static int intersect3D_SegmentPlane(T3DVector p0, T3DVector p1, SimplePlane plane, bool inSegmentOnly, out T3DVector intP)
        {
            T3DVector u = p1 - p0;
            T3DVector w = p0 - plane.PointOnPlane;

            double D = T3DVector.DotProduct(plane.Normal, u);
            double N = -T3DVector.DotProduct(plane.Normal, w);

            if (Math.Abs(D) < 0.00001)
            {           // segment is parallel to plane
                intP = null;
                if (N == 0)                      // segment lies in plane
                    return SEGMENT_AND_PLANE_COINCIDE;
                else
                    return SEGMENT_AND_PLANE_ARE_PARALLEL;                    // no intersection
            }
            // they are not parallel
            // compute intersect param
            double sI = N / D;
            if (inSegmentOnly)
            {
                if (sI < 0 || sI > 1)
                {
                    intP = null;
                    return SEGMENT_DOESNT_INTERSECT_PLANE;
                }
            }

            intP = p0 + sI * u;                 // compute segment intersect point
            return INTERSECT;
        }

        const double Epsilon = 0.00000001;

        /// <summary>
        /// 3D line and plane intersection return values
        /// </summary>
        const int INTERSECT = 0;
        const int COINCIDE = 1;
        const int DISJOINT = 2;
        /// <summary>
        /// 3D segment and plane intersection return values
        /// </summary>
        const int SEGMENT_AND_PLANE_COINCIDE = 2;
        const int SEGMENT_AND_PLANE_ARE_PARALLEL = 1;
        const int SEGMENT_DOESNT_INTERSECT_PLANE = 1;
    }
}
