/*
 * Event holding a whole hole's state in the V4 shape: identity and names, geometry-only design,
 * best-available geometry, and measured and drill actuals. Design, adjusted-design and actual
 * decks, initiators, accessories and observation intervals are top-level fields. These collections
 * start empty instead of null, while StrataIntercepts and Tags have no default.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Events
{
    public class HoleSavedV4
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
        /// These arrays hold what HoleSaved nests inside Design and AdjustedDesign, because
        /// HoleDesignV4 carries geometry only.
        /// </summary>
        public DeckDesign[] DesignDecks { get; set; } = Array.Empty<DeckDesign>();
        public InitiatorDesign[] DesignInitiators { get; set; } = Array.Empty<InitiatorDesign>();
        public DeckDesign[] AdjustedDesignDecks { get; set; } = Array.Empty<DeckDesign>();
        public InitiatorDesign[] AdjustedDesignInitiators { get; set; } = Array.Empty<InitiatorDesign>();

        public SortedList<int, decimal> StrataIntercepts { get; set; }
        public bool AllowTruncatedDesign { get; set; }
        public bool DisableChangeDesignRules { get; set; }
        public bool DisableChangeInitiatorDesignRules { get; set; }
        public HoleDesignV4 Design { get; set; }
        /// <summary>
        /// Unlike HoleSaved, there is no AdjustedDesign object here; geometry comes as
        /// BestAvailable with nullable bearing and angle.
        /// </summary>
        public HoleBestAvailable BestAvailable { get; set; }
        public HoleActualV4 Actual { get; set; }
        public decimal? AdjustedDesignLength { get; set; }
        public HoleDrillActual DrillActual { get; set; }
        public bool HasActuals { get; set; }
        public string Comment { get; set; }
        public decimal? ScaleDepthOfBurial { get; set; }
        public decimal? GradeZ { get; set; }
        public Guid? RedrillOfHoleId { get; set; }
        /// <summary>
        /// ReuseOfHoleId is a nullable reference to another hole, separate from RedrillOfHoleId;
        /// HoleSaved has no such field.
        /// </summary>
        public Guid? ReuseOfHoleId { get; set; }
        public bool HasProfileTrace { get; set; }
        public string[] Tags { get; set; }
        /// <summary>
        /// Actual decks, accessories and observation intervals live here because HoleActualV4 has
        /// no such fields.
        /// </summary>
        public DeckActual[] ActualDecks { get; set; } = Array.Empty<DeckActual>();
        public System.Collections.Generic.List<HoleAccessory> ActualAccessories { get; set; } = new System.Collections.Generic.List<HoleAccessory>();
        public System.Collections.Generic.List<ObservationInterval> ActualObservationIntervals { get; set; } = new System.Collections.Generic.List<ObservationInterval>();
        public bool IsDeleted { get; set; }
        public bool IsCorrupted { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime LatestEventTime { get; set; }

    }
}
