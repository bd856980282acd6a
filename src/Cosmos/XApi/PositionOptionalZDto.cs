/*
 * Converts PositionOptionalZ to and from T3DVector, treating a missing Z as 0.
 */
using Cosmos.Holes.Contracts.Get;
using Galmevo.EVLibrary;

namespace Cosmos.XApi
{
    public static class PositionOptionalZDto
    {
        internal static PositionOptionalZ FromT3DVector(T3DVector p)
        {
            return new PositionOptionalZ()
            {
                X = (decimal)p.X,
                Y = (decimal)p.Y,
                Z = (decimal)p.Z,
            };
        }

        public static T3DVector ToT3DVector(this PositionOptionalZ p)
        {
            return new T3DVector((double)p.X, (double)p.Y, (double)(p.Z ?? 0));
        }
    }
}
