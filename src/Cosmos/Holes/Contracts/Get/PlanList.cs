/*
 * Pairs plan list items with metadata; both start initialized, so Metadata is non-null by default.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanList
    {
        public List<PlanListItem> Plans { get; set; } = new List<PlanListItem>();
        public PlanListMetadata Metadata { get; set; } = new PlanListMetadata();
    }
}
