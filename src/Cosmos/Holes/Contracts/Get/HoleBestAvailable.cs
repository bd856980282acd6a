/*
 * Holds one hole's best available geometry; Diameter and Length are non-nullable decimals, while
 * Bearing and Angle are nullable and may be absent.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleBestAvailable
    {
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public PositionOptionalZ Collar { get; set; }
        public decimal? Bearing { get; set; }
        public decimal? Angle { get; set; }
        [MiningMethodSpecific("underground")]
        public bool Breakthrough { get; set; }
    }
}
