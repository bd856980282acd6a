/*
 * Lists per-plan loading quantities in a list that is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class LoadingQuantitiesDashboard
    {
        public List<PlanLoadingQuantities> Plans { get; set; }
    }
}
