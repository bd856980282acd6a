/*
 * Whole plan body: name, underground flag, plan group settings, rings, plan settings, holes as
 * HolePost, tolerances, design adjustment rules and strata interval definitions. Every list except
 * Rings starts empty, so an omitted list arrives empty rather than null.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Holes.Contracts.LoadingRules;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlanPost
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

        public List<HolePost> Holes { get; set; } = new List<HolePost>();

        /// <summary>
        /// Marked Obsolete, so the compiler warns on any use; the message points to Tolerances.
        /// </summary>
        [ExcludeFromApiDocument()]
        [Obsolete("Use tolerances property instead.")]
        public List<HoleTypeTolerances> HoleTolerances { get; set; } = new List<HoleTypeTolerances>();
        /// <summary>
        /// Fully qualified to name the HoleLogic types, which are distinct from the unqualified
        /// HoleTypeTolerances above.
        /// </summary>
        public List<Cosmos.HoleLogic.Abstractions.Rules.HoleTypeTolerances> Tolerances { get; set; } = new List<Cosmos.HoleLogic.Abstractions.Rules.HoleTypeTolerances>();
        public List<Cosmos.HoleLogic.DesignAdjustments.HoleRule> Rules { get; set; } = new List<Cosmos.HoleLogic.DesignAdjustments.HoleRule>();

        [MiningMethodSpecific("surface")]
        public List<StrataIntervalDefinition> StrataIntervalDefinitions { get; set; } = new List<StrataIntervalDefinition>();
    }
}
