/*
 * Gathers everything about one hole in the V4 get contract: identity, the design, best-available,
 * actual and drill-actual snapshots, rule switches, and separate lists of design, adjusted-design
 * and actual decks, initiators, accessories and observation intervals. Decks and initiators live
 * here rather than inside HoleDesignV4, which holds only geometry.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
	public class HoleV4
	{
		public Guid Id { get; set; }
		public Guid SiteId { get; set; }
		public Guid PlanId { get; set; }
		public string Name { get; set; }
		[MiningMethodSpecific("underground")]
		public string Ring { get; set; }
		/// <summary>
		/// OriginalPlanId, OriginalName and OriginalRing sit beside PlanId, Name and Ring as a
		/// second set of identifiers.
		/// </summary>
		public Guid OriginalPlanId { get; set; }
		public string OriginalName { get; set; }
		[MiningMethodSpecific("underground")]
		public string OriginalRing { get; set; }
		public string HoleType { get; set; }
		public string MaterialType { get; set; }
		public HoleDesignV4 Design { get; set; }
        public HoleBestAvailable BestAvailable { get; set; }
        public HoleActualV4 Actual { get; set; }
        public HoleDrillActual DrillActual { get; set; }
        public string Comment { get; set; }
		public int CommentCount { get; set; }
		public int CommentEventCount { get; set; }
		public bool HasActuals { get; set; }
		[MiningMethodSpecific("surface")]
		public SortedList<int, decimal> StrataIntercepts { get; set; }
		public decimal? AdjustedDesignLength { get; set; }
		public bool AllowTruncatedDesign { get; set; }
		public bool DisableChangeDesignRules { get; set; }
		public bool DisableChangeInitiatorDesignRules { get; set; }
		public decimal? GradeZ { get; set; }
		public Guid? RedrillOfHoleId { get; set; }
		[MiningMethodSpecific("underground")]
		[ExcludeFromApiDocument(new[] { "customer" })]
		public Guid? ReuseOfHoleId { get; set; }
		public decimal? ScaleDepthOfBurial { get; set; }
		/// <summary>
		/// Tags has no initializer either, unlike the deck and initiator lists below, which start
		/// empty.
		/// </summary>
		public List<string> Tags { get; set; }
		public DateTime DateCreated { get; set; }
		public DateTime DateModified { get; set; }
		public DateTime LatestEventTime { get; set; }
		public bool IsDeleted { get; set; }
		public bool HasProfileTrace { get; set; }
		public List<DeckDesignV4> DesignDecks { get; set; } = new List<DeckDesignV4>();
		public List<InitiatorDesignV4> DesignInitiators { get; set; } = new List<InitiatorDesignV4>();
		public List<DeckAdjustedDesignV4> AdjustedDesignDecks { get; set; } = new List<DeckAdjustedDesignV4>();
		public List<InitiatorDesignV4> AdjustedDesignInitiators { get; set; } = new List<InitiatorDesignV4>();
		public List<DeckActualV4> ActualDecks { get; set; } = new List<DeckActualV4>();
		public List<HoleAccessoryV4> ActualAccessories { get; set; } = new List<HoleAccessoryV4>();
		public List<ActualObservationInterval> ActualObservationIntervals { get; set; } = new List<ActualObservationInterval>();
	}
}
