/*
 * Turns a T3DVector into a PositionPost and compares two PositionPost values per axis within a
 * tolerance.
 */
using Galmevo.EVLibrary;
using System;

namespace Cosmos.XApi
{
    public static class PositionPostDto
    {
        internal static Cosmos.Holes.Contracts.Post.PositionPost FromT3DVector(T3DVector p)
        {
            // A null vector gives a null PositionPost instead of throwing.
            if (p != null)
            {
                return new Cosmos.Holes.Contracts.Post.PositionPost()
                {
                    X = (decimal)p.X,
                    Y = (decimal)p.Y,
                    Z = (decimal)p.Z,
                };
            }
            return null;
        }

        /// <summary>
        /// Uses the same strict per-axis test as the Position overloads, so a difference equal to
        /// tol counts as unequal.
        /// </summary>
        public static bool AreEqual(this Cosmos.Holes.Contracts.Post.PositionPost t, Cosmos.Holes.Contracts.Post.PositionPost pos, double tol)
        {
            return
                (double)Math.Abs(t.X - pos.X) < tol &&
                (double)Math.Abs(t.Y - pos.Y) < tol &&
                (double)Math.Abs(t.Z - pos.Z) < tol;
        }
    }
}
