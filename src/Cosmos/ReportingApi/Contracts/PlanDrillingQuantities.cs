/*
 * Pairs a plan Guid with its drilling totals and volumes. Both stay null until set.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanDrillingQuantities
    {
        public Guid PlanId { get; set; }
        public DrillingQuantityTotals Totals { get; set; }
        public DrillingQuantityVolumes Volumes { get; set; }
    }
}
