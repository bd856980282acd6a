namespace Galmevo.EVLibrary.Classes
{
    // In places where T3DVector is not permitted, this class offers the same services.
    public class SimpleVector
    {
        /// <summary>
        /// This backing array always starts with length 3, but it is public and can be replaced, so
        /// callers must keep that length.
        /// </summary>
        public double[] v = new double[3];

        public SimpleVector(double x, double y, double z)
        {
            this.v[0] = x;
            this.v[1] = y;
            this.v[2] = z;
        }

        // constructors
        public SimpleVector(SimpleVector sv)
            : this(sv.x, sv.y, sv.z)
        {
        }

        public double x
        {
            get
            {
                return this.v[0];
            }

            set
            {
                this.v[0] = value;
            }
        }

        public double y
        {
            get
            {
                return this.v[1];
            }

            set
            {
                this.v[1] = value;
            }
        }

        public double z
        {
            get
            {
                return this.v[2];
            }

            set
            {
                this.v[2] = value;
            }
        }

        // Overloads operator + to add two vectors.
        public static SimpleVector operator +(SimpleVector a, SimpleVector b)
        {
            // The operators always return new instances and leave both operands unchanged.
            return new SimpleVector(a.v[0] + b.v[0], a.v[1] + b.v[1], a.v[2] + b.v[2]);
        }

        // Overloads operator - to subtract two vectors.
        public static SimpleVector operator -(SimpleVector a, SimpleVector b)
        {
            return new SimpleVector(a.v[0] - b.v[0], a.v[1] - b.v[1], a.v[2] - b.v[2]);
        }

        // Overloads operator * to multiply a scalar and a vector.
        public static SimpleVector operator *(double a, SimpleVector b)
        {
            return new SimpleVector(a * b.v[0], a * b.v[1], a * b.v[2]);
        }

        // Calculates the scalar product of two vectors A and B.
        public static double DotProduct(SimpleVector a, SimpleVector b)
        {
            return (a.v[0] * b.v[0]) + (a.v[1] * b.v[1]) + (a.v[2] * b.v[2]);
        }

        // Calculates the cross product of two vectors A and B.
        public static SimpleVector CrossProduct(SimpleVector a, SimpleVector b)
        {
            // This is a×b with right-handed order; swapping the arguments negates the result.
            return new SimpleVector(a.v[1] * b.v[2] - a.v[2] * b.v[1], a.v[2] * b.v[0] - a.v[0] * b.v[2], a.v[0] * b.v[1] - a.v[1] * b.v[0]);
        }

        // Returns the magnitude of this vector.
        public double Magnitude()
        {
            return System.Math.Sqrt((this.v[0] * this.v[0]) + (this.v[1] * this.v[1]) + (this.v[2] * this.v[2]));
        }

        // Returns the magnitude squared of this vector.
        public double MagnitudeSqr()
        {
            // Use this instead of Magnitude for comparisons, to avoid the square root.
            return (this.v[0] * this.v[0]) + (this.v[1] * this.v[1]) + (this.v[2] * this.v[2]);
        }
    }
}
