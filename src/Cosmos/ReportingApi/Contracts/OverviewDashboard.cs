/*
 * Gathers the overview's products, totals, volumes and compliance rows. The two lists start empty,
 * but Totals and Volume stay null until set, so readers must check those two.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class OverviewDashboard
    {
        public List<OverviewProduct> Products { get; set; } = new List<OverviewProduct>();
        public OverviewTotals Totals { get; set; }
        public OverviewVolumes Volume { get; set; }
        public List<OverviewCompliance> Compliances { get; set; } = new List<OverviewCompliance>();
    }
}
