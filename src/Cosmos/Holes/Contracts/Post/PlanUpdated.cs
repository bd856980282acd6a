/*
 * Same shape as PlanCreated: id, design update id, three collar flags and hole summaries, which
 * default to null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlanUpdated
    {
        public Guid Id { get; set; }
        public Guid DesignUpdateId { get; set; }
        public bool HasDuplicateCollars { get; set; }
        public bool HasDesignCollarsOutOfBounds { get; set; }
        public bool HasBestAvailableCollarsOutOfBounds { get; set; }
        public List<HoleSummary> HoleSummaries { get; set; }
    }
}
