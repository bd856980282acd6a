/*
 * Holds an X, Y, Z point in decimal coordinates and can copy itself or convert to the type whose Z
 * is optional.
 */
namespace Cosmos.HoleLogic.Abstractions
{
    public class Position
    {
        public decimal X { get; set; }
        public decimal Y { get; set; }
        public decimal Z { get; set; }

        public Position DeepCopy()
        {
            return new Position { X = X, Y = Y, Z = Z };
        }

        /// <summary>
        /// Z is always filled in; only the approximate flag comes from the caller.
        /// </summary>
        public PositionOptionalZ ToPositionOptionalZ(bool isApproximate)
        {
            return new PositionOptionalZ { X = X, Y = Y, Z = Z, IsApproximate = isApproximate };
        }
    }
}
