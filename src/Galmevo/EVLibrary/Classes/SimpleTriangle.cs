namespace Galmevo.EVLibrary.Classes
{
    using System.Collections.Generic;

    // This class defines a simple triangle. It is the simplest polygon shape in 3D space.
    public class SimpleTriangle
    {
        // lazily initialised values
        private T3DVector _MidPoint;
        private T3DVector _Normal;
        private T3DVector _CircumCentre;
        private double? _CircumRadius;
        private double? _Area;

        /// <summary>
        /// The vertices are readonly, so values cached from them never go out of date. The
        /// parameterless constructor leaves them null, and every derived property then throws.
        /// </summary>
        private readonly T3DVector _p1;
        private readonly T3DVector _p2;
        private readonly T3DVector _p3;

        /// <summary>
        /// Below this magnitude a denominator counts as zero. It is compared against unnormalised
        /// quantities, so its effect depends on coordinate units.
        /// </summary>
        private const double SMALL_DIVISOR = 0.00001;

        // constructors
        public SimpleTriangle()
        {
        }

        public SimpleTriangle(T3DVector p1, T3DVector p2, T3DVector p3)
        {
            this._p1 = p1;
            this._p2 = p2;
            this._p3 = p3;
        }

        public SimpleTriangle(D4Vertex p1, D4Vertex p2, D4Vertex p3)
        {
            this._p1 = D4Vertex.ToT3DVector(p1);
            this._p2 = D4Vertex.ToT3DVector(p2);
            this._p3 = D4Vertex.ToT3DVector(p3);
        }

        public T3DVector p1
        {
            get { return this._p1; }
        }

        public T3DVector p2
        {
            get { return this._p2; }
        }

        public T3DVector p3
        {
            get { return this._p3; }
        }
        public T3DVector MidPoint
        {
            // The Get methods store their result, so each derived value is computed only once per
            // instance.
            get { return this._MidPoint ?? this.GetMidPoint(); }
        }
        public T3DVector Normal
        {
            get { return this._Normal ?? this.GetNormal(); }
        }
        public T3DVector CircumCentre
        {
            get { return this._CircumCentre ?? this.GetCircumCentre(); }
        }

        public double CircumRadius
        {
            get { return this._CircumRadius ?? this.GetCircumRadius(); }
        }

        public double Area
        {
            get { return this._Area ?? this.GetArea(); }
        }

        // Returns an enumerator that iterates through the vertices that make up this triangle.
        public IEnumerable<T3DVector> Vertices()
        {
            yield return this._p1;
            yield return this._p2;
            yield return this._p3;
        }

        // Returns the equivalent simple plane for this triangle
        private SimplePlane ToSimplePlane()
        {
            return new SimplePlane(this.Normal, this._p1);
        }

        // Calculates whether the p point is visible from the point positioned at an infinite distance from the triangle. Visible means the side toward this point rather than the point in question.
        public bool IsPointVisible(T3DVector eyeDirection, T3DVector p)
        {
            return this.OrthogonalRayTracePointVisible(eyeDirection, p);
        }

        // Calculate the included internal angle in the identified vertex. Vertex can be 0, 1 or 2
        public double InternalAngle(int vertex)
        {
            // Any vertex other than 0 or 1 is treated as vertex 2. The result is in radians, from
            // 0 to pi; for (0,0,0),(1,0,0),(0,1,0), vertex 0 gives pi/2.
            if (vertex == 0)
            {
                return System.Math.Acos(T3DVector.DotProduct((this._p2 - this._p1).Normalized(), (this._p3 - this._p1).Normalized()));
            }

            if (vertex == 1)
            {
                return System.Math.Acos(T3DVector.DotProduct((this._p3 - this._p2).Normalized(), (this._p1 - this._p2).Normalized()));
            }

            return System.Math.Acos(T3DVector.DotProduct((this._p1 - this._p3).Normalized(), (this._p2 - this._p3).Normalized()));
        }

        // intercept with the plane of the triangle. returns false if no intercept is possible. If forward only is set, the intercept point is only in the forward direction. Set forwardOnly to false to get an intercept on the line on the forward and backward directions.
        public bool VecIntercept(PolarVector Vec, T3DVector IntP, bool forwardOnly = true)
        {
            T3DVector N = this.Normal;
            // This is the normal dotted with the direction. Near zero, the line is parallel to the
            // plane and has no single intercept.
            double Divisor = N.X * Vec.a + N.Y * Vec.b + N.Z * Vec.c;
            if (System.Math.Abs(Divisor) < SMALL_DIVISOR)
            {
                return false; // dividing by zero is bad.
            }

            // D is the plane constant N·p1. The distance is measured in multiples of (a,b,c): with
            // N=(0,0,1), p1.Z=5, start Z=1 and c=2 it is 2, giving an intercept at Z=5.
            double D = N.X * this._p1.X + N.Y * this._p1.Y + N.Z * this._p1.Z;
            double DistanceAlongVector = (D - N.X * Vec.StartPt.X - N.Y * Vec.StartPt.Y - N.Z * Vec.StartPt.Z) / Divisor;
            // IntP is written in place only when true is returned, so the caller must pass a
            // non-null vector and ignore it on false.
            if (forwardOnly)
            {
                if (DistanceAlongVector < 0)
                {
                    return false;
                }
            }

            // get the intercept with the plane
            IntP.AssignValues(Vec.StartPt.X + (Vec.a * DistanceAlongVector), Vec.StartPt.Y + (Vec.b * DistanceAlongVector), Vec.StartPt.Z + (Vec.c * DistanceAlongVector));
            return true;
        }

        // This utility routine uses the dot product technique to calculate the values needed to perform Barycenctric Homogenous Coordinates. It expects a point known to be coplanar with this triangle
        public void GetBarycentricCoordinates(T3DVector p, out double u, out double v, out double w)
        {
            // Get the vectors from super triangle (largest) to main triangle
            T3DVector S = T3DVector.CrossProduct(this._p2 - this._p1, this._p3 - this._p1);
            // T, U and V are normals of the sub-triangles opposite p1, p2 and p3. Dotting each
            // with S over |S|² gives signed area ratios: p at p1 gives u=1, v=0, w=0.
            T3DVector T = T3DVector.CrossProduct(this._p3 - this._p2, p - this._p2);
            T3DVector U = T3DVector.CrossProduct(this._p1 - this._p3, p - this._p3);
            T3DVector V = T3DVector.CrossProduct(this._p2 - this._p1, p - this._p1);
            u = 0.0;
            v = 0.0;
            w = 0.0;
            double mag = S.MagnitudeSqr();
            // A zero-area triangle returns all three weights as zero.
            if (System.Math.Abs(mag) < 0.0001)
            {
                return;
            }

            u = T3DVector.DotProduct(S, T) / mag;
            v = T3DVector.DotProduct(S, U) / mag;
            w = T3DVector.DotProduct(S, V) / mag;
        }

        // test to see if the present point is within the triangle.
        public bool IsWithin(T3DVector p)
        {
            double u, v, w;
            this.GetBarycentricCoordinates(p, out u, out v, out w);

            // Only u and v are tested, with w implied by u+v≤1. A degenerate triangle yields all
            // zeros and so passes.
            return (u >= 0) && (v >= 0) && ((u + v) <= 1);
        }

        public bool IsWithin(T3DVector p, int edge)
        {
            double u, v, w;
            this.GetBarycentricCoordinates(p, out u, out v, out w);

            // Edge 0 (p1-p2) maps to w, 1 (p2-p3) to u, and any other value to v. A zero weight counts as inside.
            if (edge == 0)
            {
                return w >= 0;
            }

            if (edge == 1)
            {
                return u >= 0;
            }

            return v >= 0;
        }

        public bool IsWithin(T3DVector p, out int edge)
        {
            double u, v, w;
            this.GetBarycentricCoordinates(p, out u, out v, out w);

            // Edge stays -1 when inside. Otherwise it reports the first negative weight checked in
            // the order w, u, v, as edge 0, 1 or 2.
            edge = -1;
            if ((u >= 0) && (v >= 0) && (w >= 0))
            {
                return true;
            }

            if (w < 0)
            {
                edge = 0;
            }
            else if (u < 0)
            {
                edge = 1;
            }
            else
            {
                edge = 2;
            }

            return false;
        }

        public bool IsWithin2D(T3DVector p)
        {
            // These are 2D cross products in XY only, with Z ignored. All three must be ≤0, so the
            // result depends on vertex winding, and points on an edge count as inside.
            double d1 = (this.p1.Y - p.Y) * (this.p2.X - p.X) - (this.p1.X - p.X) * (this.p2.Y - p.Y);
            double d2 = (this.p2.Y - p.Y) * (this.p3.X - p.X) - (this.p2.X - p.X) * (this.p3.Y - p.Y);
            double d3 = (this.p3.Y - p.Y) * (this.p1.X - p.X) - (this.p3.X - p.X) * (this.p1.Y - p.Y);

            return (d1 <= 0) && (d2 <= 0) && (d3 <= 0);
        }


        public bool IsBelow(T3DVector p)
        {
            // The plane is draped onto a copy, so p is left unchanged. The result is true when the
            // plane's height at p's XY lies above p.
            SimplePlane pl = this.ToSimplePlane();
            T3DVector p2 = new T3DVector(p);
            pl.DrapePointVertically(p2);
            return p2.Z > p.Z;
        }

        // intersection of the 3D line p1-p2 with the plane. returns zero if they intersect at some point or returns -1 as parallel, 1 for coplanar.
        public int FindIntersectionWithPlane(SimplePlane plane, out T3DVector pointOnLine, out T3DVector lineVector)
        {
            return this.ToSimplePlane().Intersect3DPlane(plane, out pointOnLine, out lineVector);
        }

        // find a vector which intersects with the provided plane - this only works if pointing in an upward direction.
        public T3DVector FindIntersectionWhichEdgeWithPlane(SimplePlane plane, out int edge)
        {
            // Edges are tried in order 0, 1, 2 and the first crossing wins. When none is found,
            // null is returned and edge is left at 3.
            for (edge = 0; edge < 3; edge++)
            {
                T3DVector intpt = this.FindIntersectionEdgeWithPlane(plane, edge);
                if (intpt != null)
                {
                    return intpt;
                }
            }

            return null;
        }

        // find a vector which intersects with the provided plane - this only works if pointing in an upward direction.
        public T3DVector FindIntersectionWhichEdgeWithPlane(SimplePlane plane, int notEdge, out int edge)
        {
            // Skipping notEdge lets a caller that already has one crossing look for the other.
            for (edge = 0; edge < 3; edge++)
            {
                if (edge != notEdge)
                {
                    T3DVector intpt = this.FindIntersectionEdgeWithPlane(plane, edge);
                    if (intpt != null)
                    {
                        return intpt;
                    }
                }
            }

            return null;
        }

        private bool OrthogonalRayTracePointVisible(T3DVector eyeDirection, T3DVector p)
        {
            T3DVector pp1 = p - this._p1;

            double denom = T3DVector.DotProduct(this.Normal, eyeDirection);
            double numerator = -T3DVector.DotProduct(this.Normal, pp1);

            // With an eye direction parallel to the plane, no projection exists and the point is
            // reported visible.
            if (System.Math.Abs(denom) < SMALL_DIVISOR)
            {
                return true; // just need to return something.
            }

            // t moves p along eyeDirection onto the triangle's plane. Points whose projection
            // misses the triangle are visible.
            double t = numerator / denom;

            T3DVector pt = p + (t * eyeDirection);
            if (!this.IsWithin(pt))
            {
                return true; // doesn't fall within the triangle
            }

            // check side of plane p - m, plane n
            return T3DVector.DotProduct((p - this.MidPoint), this.Normal) >= 0;
        }

        private T3DVector GetMidPoint()
        {
            // This is the centroid: (0,0,0),(3,0,0),(0,3,0) gives (1,1,0).
            this._MidPoint = new T3DVector((this._p1.X + this._p2.X + this._p3.X) / 3, (this._p1.Y + this._p2.Y + this._p3.Y) / 3, (this._p1.Z + this._p2.Z + this._p3.Z) / 3);
            return this._MidPoint;
        }

        private T3DVector GetNormal()
        {
            // The three determinants are the plane coefficients through the vertices, normalised.
            // The sign follows the vertex order, so reversing the order flips the normal.
            this._Normal = (new T3DVector(EVGeometricAlgor.Det3x3(1, this._p1.Y, this._p1.Z, 1, this._p2.Y, this._p2.Z, 1, this._p3.Y, this._p3.Z), EVGeometricAlgor.Det3x3(this._p1.X, 1, this._p1.Z, this._p2.X, 1, this._p2.Z, this._p3.X, 1, this._p3.Z), EVGeometricAlgor.Det3x3(this._p1.X, this._p1.Y, 1, this._p2.X, this._p2.Y, 1, this._p3.X, this._p3.Y, 1))).Normalized();
            return this._Normal;
        }

        private T3DVector GetCircumCentre()
        {
            // denom equals 2|(p1-p2)×(p2-p3)|², which is eight times the squared area. A near-zero
            // area falls back to the centroid.
            double denom = 2.0 * T3DVector.CrossProduct(this._p1 - this._p2, this._p2 - this._p3).MagnitudeSqr();
            if (System.Math.Abs(denom) < SMALL_DIVISOR)
            {
                this._CircumCentre = this.MidPoint;
                return this._CircumCentre;
            }

            double alpha = T3DVector.MagnitudeSqr(this._p2 - this._p3) * T3DVector.DotProduct(this._p1 - this._p2, this._p1 - this._p3) / denom;
            double beta = T3DVector.MagnitudeSqr(this._p3 - this._p1) * T3DVector.DotProduct(this._p2 - this._p1, this._p2 - this._p3) / denom;
            double gamma = T3DVector.MagnitudeSqr(this._p1 - this._p2) * T3DVector.DotProduct(this._p3 - this._p1, this._p3 - this._p2) / denom;

            // alpha, beta and gamma are barycentric weights summing to 1.
            this._CircumCentre = (alpha * this._p1) + (beta * this._p2) + (gamma * this._p3);
            return this._CircumCentre;
        }

        private double GetCircumRadius()
        {
            double a = T3DVector.Distance3D(this._p1, this._p2);
            double b = T3DVector.Distance3D(this._p2, this._p3);
            double c = T3DVector.Distance3D(this._p3, this._p1);

            // R = abc / sqrt((a+b+c)(b+c-a)(c+a-b)(a+b-c)), the same as abc/(4·Area). For sides
            // 3,4,5: 60/sqrt(12·48) = 60/24 = 2.5.
            double prodTerms = (b + c - a) * (c + a - b) * (a + b - c);
            double sumTerms = a + b + c;
            this._CircumRadius = (a * b * c) / System.Math.Sqrt(sumTerms * prodTerms);

            return this._CircumRadius.Value;
        }

        private double GetArea()
        {
            // Heronian method of getting the area of a triangle - work around rounding errors of very
            // acute and very obtuse triangles.

            double a = T3DVector.Distance3D(this._p1, this._p2);
            double b = T3DVector.Distance3D(this._p2, this._p3);
            double c = T3DVector.Distance3D(this._p3, this._p1);

            double prodTerms = (b + c - a) * (c + a - b) * (a + b - c);
            double sumTerms = a + b + c;

            // This is algebraically Heron's formula. For sides 3,4,5: 48/12 = 4, sqrt 4 / 2 = 1,
            // and 1·12/2 = 6.
            double cos2t = prodTerms / sumTerms;

            double tanthalfhalf = System.Math.Sqrt(cos2t) / 2; // get the square root as the values in the simple square go away.

            this._Area = tanthalfhalf * sumTerms / 2;
            return this._Area.Value;
        }


        private T3DVector FindIntersectionEdgeWithPlane(SimplePlane plane, int edge)
        {
            switch (edge)
            {
                case 0:
                    // Only a result of 0 from Intersect3DSegment counts as a crossing; every other
                    // result gives null.
                    if (plane.Intersect3DSegment(this._p1, this._p2, true, out T3DVector pt) != 0)
                    {
                        return null;
                    }

                    return pt;
                case 1:
                    if (plane.Intersect3DSegment(this._p2, this._p3, true, out pt) != 0)
                    {
                        return null;
                    }

                    return pt;
                case 2:
                    if (plane.Intersect3DSegment(this._p3, this._p1, true, out pt) != 0)
                    {
                        return null;
                    }

                    return pt;
                default:
                    throw new System.ArgumentException("edge must be between 0 and 2");
            }
        }
    }
}
