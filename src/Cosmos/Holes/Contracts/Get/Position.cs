/*
 * A point whose three coordinates are all required decimals.
 */
namespace Cosmos.Holes.Contracts.Get
{
    public class Position : IPosition
    {
        /// <summary>
        /// Formats the point as [X,Y,Z]; for example X 1.5, Y 2, Z 3 gives [1.5,2,3], with decimals
        /// formatted in the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0},{1},{2}]", this.X, this.Y, this.Z);
        }

        public decimal X { get; set; }

        public decimal Y { get; set; }

        public decimal Z { get; set; }
    }
}
