/*
 * Read model of a hole in the V4 shape: identity and names, geometry-only design, measured values,
 * drill actuals, a comment with its counts, flags and timestamps. Design, adjusted-design and
 * measured decks, initiators, accessories and observation intervals come as flat lists that all
 * start empty. Mining-method tags mark the ring and strata fields, and ReuseOfHoleId is tagged to
 * be left out of the customer API document.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class UnprocessedHoleV4
    {
        #region Serialized Properties

        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public string Name { get; set; }
        [MiningMethodSpecific("underground")]
        public string Ring { get; set; }
        public Guid OriginalPlanId { get; set; }
        public string OriginalName { get; set; }
        [MiningMethodSpecific("underground")]
        public string OriginalRing { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public HoleDesignV4 Design { get; set; }
        public HoleMeasured Measured { get; set; }
        public HoleDrillActual DrillActual { get; set; }
        /// <summary>
        /// Comment holds one string, while CommentCount and CommentEventCount are two separate
        /// counts.
        /// </summary>
        public string Comment { get; set; }
        public int CommentCount { get; set; }
        public int CommentEventCount { get; set;}
        public bool HasActuals { get; set; }
        public bool AllowTruncatedDesign { get; set; }
        public bool DisableChangeDesignRules { get; set; }
        public bool DisableChangeInitiatorDesignRules { get; set; }
        public decimal? GradeZ { get; set; }
        public Guid? RedrillOfHoleId { get; set; }
        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument("customer")]
        public Guid? ReuseOfHoleId { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime LatestEventTime { get; set; }
        public long LastEventNumber { get; set; }
        public bool IsDeleted { get; set; }
        public bool HasProfileTrace { get; set; }
        /// <summary>
        /// These are lists of the V4 deck and initiator types, whereas HoleSavedV4 holds arrays of
        /// DeckDesign and InitiatorDesign.
        /// </summary>
        public List<DeckDesignV4> DesignDecks { get; set; } = new List<DeckDesignV4>();
        public List<InitiatorDesignV4> DesignInitiators { get; set; } = new List<InitiatorDesignV4>();
        public List<DeckDesignV4> AdjustedDesignDecks { get; set; } = new List<DeckDesignV4>();
        public List<InitiatorDesignV4> AdjustedDesignInitiators { get; set; } = new List<InitiatorDesignV4>();
        /// <summary>
        /// Measured decks, accessories and observation intervals are kept here as lists, beside the
        /// Measured object.
        /// </summary>
        public List<DeckMeasuredV4> MeasuredDecks { get; set; } = new List<DeckMeasuredV4>();
        public List<HoleMeasuredAccessoryV4> MeasuredAccessories { get; set; } = new List<HoleMeasuredAccessoryV4>();
        public List<MeasuredObservationInterval> MeasuredObservationIntervals { get; set; } = new List<MeasuredObservationInterval>();
        
        /// <summary>
        /// StrataIntercepts starts empty and keeps its int keys sorted; it is tagged as
        /// surface-specific.
        /// </summary>
        [MiningMethodSpecific("surface")] public SortedList<int, decimal> StrataIntercepts { get; set; } = new SortedList<int, decimal>();

        #endregion Serialized Properties
    }
}
