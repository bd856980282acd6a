/*
 * Holds a hole's design geometry plus deck and initiator lists; unlike HoleAdjustedDesign it uses
 * DeckDesign items and a Position collar.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleDesign
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public Position Collar { get; set; }
        public decimal Bearing { get; set; }
        public decimal Angle { get; set; }
        [MiningMethodSpecific("underground")]
        public bool Breakthrough { get; set; }
        public string Comment { get; set; }
        public List<DeckDesign> Decks { get; set; } = new List<DeckDesign>();
        public List<InitiatorDesign> Initiators { get; set; } = new List<InitiatorDesign>();
    }
}
