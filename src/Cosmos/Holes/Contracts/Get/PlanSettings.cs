/*
 * Holds plan-wide decimal settings for tube wastage, tail length and standoff; only
 * MinimumDeckLengthWetSidesRules is tagged surface-specific.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanSettings
    {
        public decimal InholeTubeWastage { get; set; }
        public decimal SurfaceTubeWastage { get; set; }
        public decimal SurfaceTailLength { get; set; }
        public decimal PrimerStandoff { get; set; }
        [MiningMethodSpecific("surface")]
        public decimal MinimumDeckLengthWetSidesRules { get; set; }
    }
}
