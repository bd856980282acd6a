/*
 * An XY position where height may be unknown, plus an approximation flag.
 */
namespace Cosmos.Holes.Contracts.Events
{
    public class PositionOptionalZ
    {
        public decimal X { get; set; }
        public decimal Y { get; set; }
        public decimal? Z { get; set; }
        public bool IsApproximate { get; set; }

        /// <summary>
        /// X=1.5, Y=2, Z=null and IsApproximate=false give "[1.5,2,null,False]".
        /// </summary>
        public override string ToString() => $"[{X},{Y},{Z?.ToString() ?? "null"},{IsApproximate}]";
    }
}
