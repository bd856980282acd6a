/*
 * Holds KPI definitions in a list that starts empty, so callers can add to it without a null
 * check.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class KpiList
    {
        public List<Kpi> Kpis { get; set; } = new List<Kpi>();
    }
}
