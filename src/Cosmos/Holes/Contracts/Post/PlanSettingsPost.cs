/*
 * Plan-wide settings, each keeping its default when the body omits it: 0.05 for both tube
 * wastages, 2.0 tail length, 1.0 primer standoff and 0.2 minimum deck length.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlanSettingsPost
    {
        public decimal InholeTubeWastage { get; set; } = 0.05m;

        public decimal SurfaceTubeWastage { get; set; } = 0.05m;

        public decimal SurfaceTailLength { get; set; } = 2.0m;

        public decimal PrimerStandoff { get; set; } = 1.0m;

        [MiningMethodSpecific("surface")]
        public decimal MinimumDeckLengthWetSidesRules { get; set; } = 0.2m;
    }
}
