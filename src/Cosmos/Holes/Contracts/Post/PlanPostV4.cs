/*
 * V4 form of a plan body with the same plan-level fields as PlanPost, but holes are HolePostV4,
 * rules are HoleRuleV4 and tolerances use the unqualified HoleTypeTolerances, with no obsolete
 * list.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Holes.Contracts.LoadingRules;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlanPostV4
    {
        public string Name { get; set; }

        public bool IsUnderground { get; set; }

        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocumentAttribute("customer")]
        public string PlanGroup1 { get; set; }

        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocumentAttribute("customer")]
        public bool KeepOnFieldDeviceUntilPlanGroup1Complete { get; set; }

        [MiningMethodSpecific("underground")]
        public List<Ring> Rings { get; set; }

        public PlanSettingsPost Settings { get; set; }

        /// <summary>
        /// Like the other lists except Rings, starts empty, so an omitted list is empty rather than
        /// null.
        /// </summary>
        public List<HolePostV4> Holes { get; set; } = new List<HolePostV4>();
        public List<HoleTypeTolerances> Tolerances { get; set; } = new List<HoleTypeTolerances>();
        public List<HoleRuleV4> Rules { get; set; } = new List<HoleRuleV4>();

        [MiningMethodSpecific("surface")]
        public List<StrataIntervalDefinition> StrataIntervalDefinitions { get; set; } = new List<StrataIntervalDefinition>();
    }
}
