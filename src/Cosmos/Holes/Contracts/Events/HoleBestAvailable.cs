/*
 * Holds one set of best-available hole geometry, where bearing and angle may be missing and the
 * collar elevation is optional.
 */
namespace Cosmos.Holes.Contracts.Events
{
    public class HoleBestAvailable
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public PositionOptionalZ Collar { get; set; }
        public decimal? Bearing { get; set; }
        public decimal? Angle { get; set; }
        public bool Breakthrough { get; set; }
    }
}
