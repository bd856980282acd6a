/*
 * Holds the adjusted design of a hole: geometry, decks and initiators. Decks and initiators
 * default to empty arrays.
 */
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class HoleAdjustedDesign
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; } // computed only
        /// <summary>
        /// Unlike HoleDesign, the collar here is a PositionOptionalZ, so Z may be null.
        /// </summary>
        public PositionOptionalZ Collar { get; set; }
        public decimal Bearing { get; set; }
        public decimal Angle { get; set; }
        public bool Breakthrough { get; set; }
        public string Comment { get; set; } // BACKWARD COMPATIBILITY ONLY
        public DeckDesign[] Decks { get; set; } = Array.Empty<DeckDesign>();
        public InitiatorDesign[] Initiators { get; set; } = Array.Empty<InitiatorDesign>();
    }
}
