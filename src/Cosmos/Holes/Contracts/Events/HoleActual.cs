/*
 * Holds the measured state of a hole: lengths, diameter, collar, water and temperature readings,
 * status flags, a comment, and the measured decks and accessories.
 */
using System;
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Events
{
    public class HoleActual
    {
        public decimal? Length { get; set; }
        public decimal? FirstLength { get; set; }
        public bool NotDrilled { get; set; }
        public decimal? Diameter { get; set; }
        public PositionOptionalZ Collar { get; set; }
        public decimal AmountOfWater { get; set; } // legacy, now use Wet boolean
        public string Comment { get; set; }
        public decimal? Temperature { get; set; }
        public decimal? DepthToWetSides { get; set; }
        public decimal LengthOfWetSides { get; set; }
        public decimal? DepthToWater { get; set; }
        public decimal? DepthToFirstIntercept { get; set; }
        public bool Abandoned { get; set; }
        /// <summary>
        /// Wet and Breakthrough are nullable booleans, so an unrecorded reading stays distinct from
        /// false.
        /// </summary>
        public bool? Wet { get; set; }
        public int? WaterAfterDeck { get; set; }
        public bool? Breakthrough { get; set; }
        public bool Blocked { get; set; }
        public bool PotentialMisfire { get; set; }
        public bool Checked { get; set; }
        /// <summary>
        /// Decks and Accessories start empty, not null, so reading code needs no null check unless
        /// a caller assigns null.
        /// </summary>
        public DeckActual[] Decks { get; set; } = Array.Empty<DeckActual>();
        public System.Collections.Generic.List<HoleAccessory> Accessories { get; set; } = new System.Collections.Generic.List<HoleAccessory>();
    }
}
