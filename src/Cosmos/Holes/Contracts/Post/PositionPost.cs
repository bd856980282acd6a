/*
 * Posted 3D position implementing IPosition. It has value equality on X, Y and Z, a pair of
 * coordinate-wise comparison operators, a hash built from the coordinates and a bracketed string
 * form.
 */
namespace Cosmos.Holes.Contracts.Post
{
    using System;

    public class PositionPost : IPosition
    {
        public decimal X { get; set; }

        public decimal Y { get; set; }

        public decimal Z { get; set; }

        // Need a default constructor
        public PositionPost()
        { }

        public PositionPost(decimal x, decimal y, decimal z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// True when any coordinate of o1 is smaller. For example, (1,5,0) &lt; (2,0,0) holds
        /// because 1 &lt; 2, even though 5 &gt; 0. If either side is null, the result is false.
        /// </summary>
        public static bool operator <(PositionPost o1, PositionPost o2)
        {
            if (o1 == null || o2 == null)
            {
                return false;
            }

            return o1.X < o2.X || o1.Y < o2.Y || o1.Z < o2.Z;
        }

        /// <summary>
        /// True when no coordinate of o1 is smaller and the two are not equal, so (2,5,1) &gt;
        /// (2,5,0). If either side is null, the result is false.
        /// </summary>
        public static bool operator >(PositionPost o1, PositionPost o2)
        {
            if (o1 == null || o2 == null)
            {
                return false;
            }

            return !(o1 < o2) && !o1.Equals(o2);
        }

        /// <summary>
        /// Passes to the typed Equals; a value that is not a PositionPost becomes null there and
        /// compares false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as PositionPost);
        }

        public override int GetHashCode()
        {
            // Adds the absolute coordinates and rounds, so equal positions share a hash: (1.4,
            // -2.3, 0.2) sums to 3.9, which rounds to 4. Math.Round rounds midpoints to even, so a
            // sum of 2.5 gives 2.
            return (int)Math.Round(Math.Abs(this.X) + Math.Abs(this.Y) + Math.Abs(this.Z), 0);
        }

        public bool Equals(PositionPost other)
        {
            if (other == null)
            {
                return false;
            }

            // decimal.Equals compares values, so 1.0 and 1.00 match.
            if (this.X.Equals(other.X) && this.Y.Equals(other.Y) && this.Z.Equals(other.Z))
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            // Decimals format with the current culture; whole numbers give, for example, [1,2,3].
            return string.Format("[{0},{1},{2}]", X, Y, Z);
        }
    }
}
