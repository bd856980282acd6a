/*
 * Full read model of one hole: its identity and naming within a site and plan, and an original
 * plan id, name and ring kept alongside the current ones. It carries four separate views of the
 * hole's loading: design, adjusted design, actual and drill actual. It also carries comment
 * counters, rule switches, redrill and reuse links, tags, strata intercepts and audit timestamps.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;
    using System.Collections.Generic;
    using Cosmos.Contracts.Api.Swagger;

    public class Hole
    {
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public Guid PlanId { get; set; }

        public string Name { get; set; }

        [MiningMethodSpecific("underground")]
        public string Ring { get; set; }

        /// <summary>
        /// Stored apart from PlanId, Name and Ring, so the original values can differ from the
        /// current ones.
        /// </summary>
        public Guid OriginalPlanId { get; set; }

        public string OriginalName { get; set; }

        [MiningMethodSpecific("underground")]
        public string OriginalRing { get; set; }

        public string HoleType { get; set; }

        public string MaterialType { get; set; }

        /// <summary>
        /// Design, AdjustedDesign, Actual and DrillActual are independent objects, and any of them
        /// is null unless set.
        /// </summary>
        public HoleDesign Design { get; set; }

        public HoleAdjustedDesign AdjustedDesign { get; set; }

        public HoleActual Actual { get; set; }

        public HoleDrillActual DrillActual { get; set; }

        public bool HasActuals { get; set; }

        public int CommentCount { get; set; }

        public int CommentEventCount { get; set; }

        /// <summary>
        /// SortedList keeps entries in ascending order of their int key, and its Add throws on a
        /// duplicate key.
        /// </summary>
        [MiningMethodSpecific("surface")]
        public SortedList<int, decimal> StrataIntercepts { get; set; }

        /// <summary>
        /// Nullable and stored beside AdjustedDesign, not derived from it here.
        /// </summary>
        public decimal? AdjustedDesignLength { get; set; }

        public bool AllowTruncatedDesign { get; set; }

        /// <summary>
        /// This flag and the next are named after the ChangeDesign and ChangeInitiatorDesign hole
        /// actions and are set independently.
        /// </summary>
        public bool DisableChangeDesignRules { get; set; }

        public bool DisableChangeInitiatorDesignRules { get; set; }

        public decimal? GradeZ { get; set; }

        public Guid? RedrillOfHoleId { get; set; }

        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument(new[] { "customer" })]
        public Guid? ReuseOfHoleId { get; set; }

        public decimal? ScaleDepthOfBurial { get; set; }

        /// <summary>
        /// Has no initializer, so Tags is null, not empty, unless set.
        /// </summary>
        public List<string> Tags { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public DateTime LatestEventTime { get; set; }

        public bool IsDeleted { get; set; }

        public bool HasProfileTrace { get; set; }
    }
}
