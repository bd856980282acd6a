/*
 * Wraps plan list items in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanList
    {
        public List<PlanListItem> Plans { get; set; } = new List<PlanListItem>();
    }
}
