/*
 * Lists per-plan misfire dashboards in a list that starts empty, unlike each dashboard's Holes
 * list.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PotentialMisfireDashboardArray
    {
        public List<PotentialMisfireDashboard> Plans { get; set; } = new List<PotentialMisfireDashboard>();
    }
}
