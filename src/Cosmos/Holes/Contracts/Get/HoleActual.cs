/*
 * Actual state of a hole: measured lengths and diameter, collar, water and wet-side readings,
 * status flags, and the lists of actual decks, accessories and observation intervals.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System.Collections.Generic;
    using Cosmos.Contracts.Api.Swagger;

    public class HoleActual
    {
        public decimal? Length { get; set; }

        public decimal? FirstLength { get; set; }

        public bool NotDrilled { get; set; }

        public decimal? Diameter { get; set; }

        public PositionOptionalZ Collar { get; set; }

        /// <summary>
        /// Non-nullable, so it reads 0 when unset, while DepthToWater can be null.
        /// </summary>
        public decimal AmountOfWater { get; set; }

        public string Comment { get; set; }

        public decimal? Temperature { get; set; }

        [MiningMethodSpecific("surface")]
        public decimal? DepthToWetSides { get; set; }

        /// <summary>
        /// Non-nullable, unlike DepthToWetSides, so it is 0 when unset.
        /// </summary>
        [MiningMethodSpecific("surface")]
        public decimal LengthOfWetSides { get; set; }

        public decimal? DepthToWater { get; set; }

        [MiningMethodSpecific("surface")]
        public decimal? DepthToFirstIntercept { get; set; }

        public bool Abandoned { get; set; }

        /// <summary>
        /// A nullable bool has three states: true, false, and unset (null).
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

        /// <summary>
        /// All three lists start empty, so a newly constructed instance has no null collections.
        /// </summary>
        public List<DeckActual> Decks { get; set; } = new List<DeckActual>();

        public List<HoleAccessory> Accessories { get; set; } = new List<HoleAccessory>();

        public List<ActualObservationInterval> ObservationIntervals { get; set; } = new List<ActualObservationInterval>();
    }
}
