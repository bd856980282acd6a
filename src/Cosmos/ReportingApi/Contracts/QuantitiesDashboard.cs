/*
 * Lists PlanProductQuantities rows, each keyed by plan and product, in a list that starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class QuantitiesDashboard
    {
        public List<PlanProductQuantities> Plans { get; set; } = new List<PlanProductQuantities>();
    }
}
