/*
 * Holds a hole's adjusted design with its decks and initiators; Collar is a PositionOptionalZ,
 * where HoleDesign uses Position.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleAdjustedDesign
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public PositionOptionalZ Collar { get; set; }
        public decimal Bearing { get; set; }
        public decimal Angle { get; set; }
        [MiningMethodSpecific("underground")]
        public bool Breakthrough { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Decks and Initiators start as empty lists, so a new instance can be enumerated or added
        /// to without a null check.
        /// </summary>
        public List<DeckAdjustedDesign> Decks { get; set; } = new List<DeckAdjustedDesign>();
        public List<InitiatorDesign> Initiators { get; set; } = new List<InitiatorDesign>();
    }
}
