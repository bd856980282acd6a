/*
 * V4 update body holding the PlanPostV4 fields except Name and IsUnderground. Holes, tolerances,
 * rules and strata definitions start empty; Rings and Settings stay null when omitted.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Holes.Contracts.LoadingRules;
using Cosmos.Holes.Contracts.Post;

namespace Cosmos.Holes.Contracts.Put
{
    public class PlanPutV4
    {
        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocumentAttribute("customer")]
        public string PlanGroup1 { get; set; }

        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocumentAttribute("customer")]
        public bool KeepOnFieldDeviceUntilPlanGroup1Complete { get; set; }

        [MiningMethodSpecific("underground")]
        public List<Ring> Rings { get; set; }

        /// <summary>
        /// Reuses PlanSettingsPost, so omitted setting values take its defaults, but an omitted
        /// Settings object stays null.
        /// </summary>
        public PlanSettingsPost Settings { get; set; }

        public List<HolePostV4> Holes { get; set; } = new List<HolePostV4>();
        public List<HoleTypeTolerances> Tolerances { get; set; } = new List<HoleTypeTolerances>();
        public List<HoleRuleV4> Rules { get; set; } = new List<HoleRuleV4>();

        [MiningMethodSpecific("surface")]
        public List<StrataIntervalDefinition> StrataIntervalDefinitions { get; set; } = new List<StrataIntervalDefinition>();
    }
}
