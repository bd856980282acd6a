/*
 * Holds per-plan KPI values in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class KpiDashboard
    {
        public List<PlanKpiValues> Plans { get; set; } = new List<PlanKpiValues>();
    }
}
