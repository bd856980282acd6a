/*
 * Holds a hole's measured values in the V4 shape. It has the same scalar fields as HoleActual but
 * no comment, decks or accessories, which HoleSavedV4 carries in its own fields.
 */
namespace Cosmos.Holes.Contracts.Events
{
    public class HoleActualV4
    {
        public decimal? Length { get; set; }
        public decimal? FirstLength { get; set; }
        public bool NotDrilled { get; set; }
        public decimal? Diameter { get; set; }
        /// <summary>
        /// Collar is a PositionOptionalZ, so the measured elevation may be missing and may be
        /// flagged as approximate.
        /// </summary>
        public PositionOptionalZ Collar { get; set; }
        public decimal AmountOfWater { get; set; } // legacy, now use Wet boolean
        public decimal? Temperature { get; set; }
        public decimal? DepthToWetSides { get; set; }
        public decimal LengthOfWetSides { get; set; }
        public decimal? DepthToWater { get; set; }
        public decimal? DepthToFirstIntercept { get; set; }
        public bool Abandoned { get; set; }
        public bool? Wet { get; set; }
        public int? WaterAfterDeck { get; set; }
        public bool? Breakthrough { get; set; }
        public bool Blocked { get; set; }
        public bool PotentialMisfire { get; set; }
        public bool Checked { get; set; }
    }
}
