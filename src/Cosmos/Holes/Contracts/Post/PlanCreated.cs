/*
 * Result of creating a plan: its id, a design update id, three collar check flags and hole
 * summaries, which have no default.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlanCreated
    {
        public Guid Id { get; set; }

        public Guid DesignUpdateId { get; set; }

        public bool HasDuplicateCollars { get; set; }

        public bool HasDesignCollarsOutOfBounds { get; set; }

        public bool HasBestAvailableCollarsOutOfBounds { get; set; }

        public List<HoleSummary> HoleSummaries { get; set; }
    }
}
