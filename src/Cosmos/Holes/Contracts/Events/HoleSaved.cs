/*
 * Obsolete event holding a whole hole's state: identity and names, original plan placement,
 * design, adjusted design, measured and drill actuals, flags and timestamps. Decks and initiators
 * sit inside Design and AdjustedDesign, and measured decks sit inside Actual. HoleSavedV4, named
 * by the attribute, instead carries these as top-level arrays.
 */
using System;
using System.Collections.Generic;

#pragma warning disable  // To avoid the field warnings when generating JSON schema
namespace Cosmos.Holes.Contracts.Events
{
    #region Design Events

    [Obsolete("Do not use this class. Use HoleSavedV4 instead.")]
    public class HoleSaved
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public string Name { get; set; }
        public string Ring { get; set; }
        public Guid OriginalPlanId { get; set; }
        public string OriginalName { get; set; }
        public string OriginalRing { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        /// <summary>
        /// StrataIntercepts is a SortedList keyed by int, so entries stay in key order; it has no
        /// default and stays null unless set.
        /// </summary>
        public SortedList<int, decimal> StrataIntercepts { get; set; }
        public bool AllowTruncatedDesign { get; set; }
        public bool DisableChangeDesignRules { get; set; }
        public bool DisableChangeInitiatorDesignRules { get; set; }
        /// <summary>
        /// Design uses a collar with required Z, while AdjustedDesign and Actual use
        /// PositionOptionalZ.
        /// </summary>
        public HoleDesign Design { get; set; }
        public HoleAdjustedDesign AdjustedDesign { get; set; }
        public HoleActual Actual { get; set; }
        public decimal? AdjustedDesignLength { get; set; }
        public HoleDrillActual DrillActual { get; set; }
        public bool HasActuals { get; set; }
        public decimal? ScaleDepthOfBurial { get; set; }
        public decimal? GradeZ { get; set; }
        public Guid? RedrillOfHoleId { get; set; }
        public bool HasProfileTrace { get; set; }
        /// <summary>
        /// Tags has no default, so it is null unless set.
        /// </summary>
        public string[] Tags { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsCorrupted { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime LatestEventTime { get; set; }
    }

    #endregion Design Events
}
#pragma warning restore
