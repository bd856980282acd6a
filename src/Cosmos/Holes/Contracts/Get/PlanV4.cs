/*
 * Describes a whole plan in the V4 get contract and matches Plan field for field, except that
 * holes, rules and accessory totals use HoleV4, HoleRuleV4 and PlanAccessoryV4. Settings,
 * Tolerances, Rings and StrataIntervalDefinitions keep the same types in both.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Holes.Contracts.LoadingRules;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanV4
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public string Name { get; set; }
        public bool IsUnderground { get; set; }
        /// <summary>
        /// PlanGroup1 and KeepOnFieldDeviceUntilPlanGroup1Complete carry both
        /// MiningMethodSpecific("underground") and ExcludeFromApiDocument with "customer".
        /// </summary>
        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument(new[] { "customer" })]
        public string PlanGroup1 { get; set; }
        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument(new[] { "customer" })]
        public bool KeepOnFieldDeviceUntilPlanGroup1Complete { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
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
        /// Holes has no initializer and is null until assigned; the other lists start empty.
        /// </summary>
        public List<HoleV4> Holes { get; set; }
        [MiningMethodSpecific("underground")]
        public List<Ring> Rings { get; set; } = new List<Ring>();
        public PlanSettings Settings { get; set; }
        public List<HoleTypeTolerances> Tolerances { get; set; } = new List<HoleTypeTolerances>();
        /// <summary>
        /// Rules holds HoleRuleV4 items, where Plan holds the fully qualified
        /// Cosmos.HoleLogic.DesignAdjustments.HoleRule.
        /// </summary>
        public List<HoleRuleV4> Rules { get; set; } = new List<HoleRuleV4>();
        [MiningMethodSpecific("surface")]
        public List<StrataIntervalDefinition> StrataIntervalDefinitions { get; set; } = new List<StrataIntervalDefinition>();
        public DateTime? DateRefreshed { get; set; }
        /// <summary>
        /// ActualAccessories holds PlanAccessoryV4 items, which keep only ProductId and Quantity.
        /// </summary>
        public List<PlanAccessoryV4> ActualAccessories { get; set; } = new List<PlanAccessoryV4>();
    }
}
