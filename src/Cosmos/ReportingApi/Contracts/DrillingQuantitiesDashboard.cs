/*
 * Holds per-plan drilling quantities in a list that starts null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingQuantitiesDashboard
    {
        public List<PlanDrillingQuantities> Plans { get; set; }
    }
}
