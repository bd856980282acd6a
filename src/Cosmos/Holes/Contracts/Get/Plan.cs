/*
 * Describes a whole plan in the non-V4 get contract: identity and lifecycle fields, its holes and
 * rings, settings, tolerances, rules, strata interval definitions and accessory totals. It pairs
 * with PlanV4, which swaps Hole, HoleRule and PlanAccessory for their V4 types.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Holes.Contracts.LoadingRules;

namespace Cosmos.Holes.Contracts.Get
{
    public class Plan
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public string Name { get; set; }
        public bool IsUnderground { get; set; }
        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument(new[] { "customer" })]
        public string PlanGroup1 { get; set; }
        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument(new[] { "customer" })]
        public bool KeepOnFieldDeviceUntilPlanGroup1Complete { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        /// <summary>
        /// Firing and deletion each carry a bool flag plus nullable timestamps, so IsFired or
        /// IsDeleted can be read without checking DateFired or DateDeleted for null.
        /// </summary>
        public DateTime? DateFired { get; set; }
        public bool IsFired { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? DateDeleted { get; set; }
        public bool IsUpdating { get; set; }
        public string CreatedBy { get; set; }
        public Guid? LastDesignUpdateId { get; set; }
        public string LastDesignUpdateBy { get; set; }
        public string FiredBy { get; set; }
        public string DeletedBy { get; set; }
        public DateTime? FiredEventTime { get; set; }
        /// <summary>
        /// Holes has no initializer and is null until assigned, while Rings and the lists after it
        /// start empty.
        /// </summary>
        public List<Hole> Holes { get; set; }
        [MiningMethodSpecific("underground")]
        public List<Ring> Rings { get; set; } = new List<Ring>();
        public PlanSettings Settings { get; set; }
        public List<HoleTypeTolerances> Tolerances { get; set; } = new List<HoleTypeTolerances>();
        /// <summary>
        /// Rules uses the fully qualified HoleRule type from Cosmos.HoleLogic.DesignAdjustments.
        /// </summary>
        public List<Cosmos.HoleLogic.DesignAdjustments.HoleRule> Rules { get; set; } = new List<Cosmos.HoleLogic.DesignAdjustments.HoleRule>();
        [MiningMethodSpecific("surface")]
        public List<StrataIntervalDefinition> StrataIntervalDefinitions { get; set; } = new List<StrataIntervalDefinition>();
        public DateTime? DateRefreshed { get; set; }
        public List<PlanAccessory> ActualAccessories { get; set; } = new List<PlanAccessory>();
    }
}
