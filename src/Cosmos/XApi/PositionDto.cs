/*
 * Converts the Position contract to and from T3DVector, and compares a Position with another
 * Position or a PositionPost axis by axis within a tolerance.
 */
using Cosmos.Holes.Contracts.Get;
using Galmevo.EVLibrary;
using System;

namespace Cosmos.XApi
{
    public static class PositionDto
    {
        internal static Position FromT3DVector(T3DVector p)
        {
            return new Position()
            {
                X = (decimal)p.X,
                Y = (decimal)p.Y,
                Z = (decimal)p.Z,
            };
        }

        /// <summary>
        /// A missing Z becomes 0.
        /// </summary>
        internal static Position FromPositionOptionalZ(PositionOptionalZ p)
        {
            return new Position()
            {
                X = p.X,
                Y = p.Y,
                Z = p.Z ?? 0
            };
        }

        public static T3DVector ToT3DVector(this Position p)
        {
            // Converting decimal to double can round coordinates that carry many digits.
            return new T3DVector((double)p.X, (double)p.Y, (double)p.Z);
        }

        /// <summary>
        /// Each axis is checked separately with a strict less-than, so a difference equal to tol
        /// fails and a tol of 0 never matches. With tol 0.01, offsets of 0.009 on all three axes
        /// still pass, even though the straight-line distance is about 0.0156.
        /// </summary>
        public static bool AreEqual(this Position t, Position pos, double tol)
        {
            return
                (double)Math.Abs(t.X - pos.X) < tol &&
                (double)Math.Abs(t.Y - pos.Y) < tol &&
                (double)Math.Abs(t.Z - pos.Z) < tol;
        }

        public static bool AreEqual(this Position t, Cosmos.Holes.Contracts.Post.PositionPost pos, double tol)
        {
            return
                (double)Math.Abs(t.X - pos.X) < tol &&
                (double)Math.Abs(t.Y - pos.Y) < tol &&
                (double)Math.Abs(t.Z - pos.Z) < tol;
        }
    }
}
