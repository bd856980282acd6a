/*
 * Holds only design geometry for a V4 hole; its decks and initiators are carried separately on
 * HoleV4 as DesignDecks and DesignInitiators.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleDesignV4
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public Position Collar { get; set; }
        public decimal Bearing { get; set; }
        public decimal Angle { get; set; }
        [MiningMethodSpecific("underground")]
        public bool Breakthrough { get; set; }
    }
}
