/*
 * A point whose Z may be null, flagged when approximate; DeepCopy copies all four values into a
 * new object.
 */
namespace Cosmos.HoleLogic.Abstractions
{
    public class PositionOptionalZ
    {
        public decimal X { get; set; }
        public decimal Y { get; set; }
        public decimal? Z { get; set; }
        public bool IsApproximate { get; set; }

        public PositionOptionalZ DeepCopy()
        {
            return new PositionOptionalZ { X = X, Y = Y, Z = Z, IsApproximate = IsApproximate };
        }
    }
}
