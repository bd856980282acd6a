/*
 * One hole in a plan body: name, ring, hole and material types, its HoleDesignPost, flags for
 * truncated designs and for disabling change rules, an optional GradeZ, strata intercepts and a
 * profile trace flag.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class HolePost
    {
        public string Name { get; set; }

        [MiningMethodSpecific("underground")]
        public string Ring { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public HoleDesignPost Design { get; set; }
        public bool AllowTruncatedDesign { get; set; }
        public bool DisableChangeDesignRules { get; set; }
        public bool DisableChangeInitiatorDesignRules { get; set; }
        public decimal? GradeZ { get; set; }

        [MiningMethodSpecific("surface")]
        public SortedList<int, decimal> StrataIntercepts { get; set; } = new SortedList<int, decimal>();

        [MiningMethodSpecific("underground")]
        [ExcludeFromApiDocumentAttribute("customer")]
        public Guid? ReuseOfHoleId { get; set; }

        public bool HasProfileTrace { get; set; }
    }
}
