/*
 * V4 hole design with geometry only; in V4 the decks and initiators sit on HolePostV4 as separate
 * lists.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class HoleDesignPostV4
    {
        public decimal Diameter { get; set; }

        public decimal Length { get; set; }

        public PositionPost Collar { get; set; }

        public decimal Bearing { get; set; }

        public decimal Angle { get; set; }

        [MiningMethodSpecific("underground")]
        public bool Breakthrough { get; set; }
    }
}
