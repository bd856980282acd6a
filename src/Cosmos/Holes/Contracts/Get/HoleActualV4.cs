/*
 * Carries the recorded state of one hole in the V4 get contract: nullable measurements, status
 * flags, and attribute tags that mark some members as surface- or underground-specific.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleActualV4
    {
        public decimal? Length { get; set; }
        public decimal? FirstLength { get; set; }
        public bool NotDrilled { get; set; }
        public decimal? Diameter { get; set; }
        public PositionOptionalZ Collar { get; set; }
        /// <summary>
        /// AmountOfWater and LengthOfWetSides are non-nullable, so an unset value reads as 0 rather
        /// than null, unlike the nullable depth and length fields.
        /// </summary>
        public decimal AmountOfWater { get; set; }
        public decimal? Temperature { get; set; }
        [MiningMethodSpecific("surface")]
        public decimal? DepthToWetSides { get; set; }
        [MiningMethodSpecific("surface")]
        public decimal LengthOfWetSides { get; set; }
        public decimal? DepthToWater { get; set; }
        [MiningMethodSpecific("surface")]
        public decimal? DepthToFirstIntercept { get; set; }
        public bool Abandoned { get; set; }
        /// <summary>
        /// Wet is a nullable bool, so it can hold true, false or no value at all.
        /// </summary>
        public bool? Wet { get; set; }
        public int? WaterAfterDeck { get; set; }
        [MiningMethodSpecific("underground")]
        public bool? Breakthrough { get; set; }
        [MiningMethodSpecific("underground")]
        public bool Blocked { get; set; }
        public bool PotentialMisfire { get; set; }
        [MiningMethodSpecific("underground")]
        public bool Checked { get; set; }
    }
}
