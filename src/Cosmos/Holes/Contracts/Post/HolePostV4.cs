/*
 * V4 form of a hole: the same identity, type, flag and strata fields as HolePost, but Design
 * carries geometry only and the decks and initiators come as separate lists. Design and adjusted
 * design sets sit side by side, each as a deck list plus an initiator list of the V4 types.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class HolePostV4
    {
        public string Name { get; set; }

        [MiningMethodSpecific("underground")]
        public string Ring { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public HoleDesignPostV4 Design { get; set; }
        public bool AllowTruncatedDesign { get; set; }
        public bool DisableChangeDesignRules { get; set; }
        public bool DisableChangeInitiatorDesignRules { get; set; }
        public decimal? GradeZ { get; set; }
        public List<DeckDesignPostV4> DesignDecks { get; set; } = new List<DeckDesignPostV4>();
        public List<InitiatorDesignPostV4> DesignInitiators { get; set; } = new List<InitiatorDesignPostV4>();
        /// <summary>
        /// All four lists start empty, so a body may send only the design sets and the adjusted
        /// ones arrive empty rather than null.
        /// </summary>
        public List<DeckDesignPostV4> AdjustedDesignDecks { get; set; } = new List<DeckDesignPostV4>();
        public List<InitiatorDesignPostV4> AdjustedDesignInitiators { get; set; } = new List<InitiatorDesignPostV4>();

        [MiningMethodSpecific("surface")]
        public SortedList<int, decimal> StrataIntercepts { get; set; } = new SortedList<int, decimal>();

        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocument("customer")]
        public Guid? ReuseOfHoleId { get; set; }

        public bool HasProfileTrace { get; set; }
    }
}
