/*
 * Holds a hole's designed geometry, decks and initiators, with a collar that always has all three
 * coordinates.
 */
using Position = Cosmos.Holes.Contracts.Get.Position;
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class HoleDesign
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public Position Collar { get; set; }
        public decimal Bearing { get; set; }
        public decimal Angle { get; set; }
        public bool Breakthrough { get; set; }
        public string Comment { get; set; } // BACKWARD COMPATIBILITY ONLY
        /// <summary>
        /// Decks and Initiators start as empty arrays, so a design with none set reads as empty and
        /// not null.
        /// </summary>
        public DeckDesign[] Decks { get; set; } = Array.Empty<DeckDesign>();
        public InitiatorDesign[] Initiators { get; set; } = Array.Empty<InitiatorDesign>();
    }
}
