/*
 * A point whose elevation may be missing, with a flag that marks an approximate position.
 */
namespace Cosmos.Holes.Contracts.Get
{
    public class PositionOptionalZ
    {
        public override string ToString()
        {
            // A null Z prints as the word null, and the flag prints as a bool, so X 1, Y 2 with no
            // Z gives [1,2,null,False].
            return string.Format("[{0},{1},{2},{3}]", this.X, this.Y, (Z == null ? "null" : Z.Value.ToString()), this.IsApproximate);
        }

        public decimal X { get; set; }

        public decimal Y { get; set; }

        public decimal? Z { get; set; }

        public bool IsApproximate { get; set; }

    }
}
