/*
 * Pairs a plan Guid with its loading totals and volumes. Both stay null until set.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanLoadingQuantities
    {
        public Guid PlanId { get; set; }
        public LoadingQuantityTotals Totals { get; set; }
        public LoadingQuantityVolumes Volumes { get; set; }
    }
}
