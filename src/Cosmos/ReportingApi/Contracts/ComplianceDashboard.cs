/*
 * Wraps PlanCompliance entries in a list that starts empty on construction.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class ComplianceDashboard
    {
        public List<PlanCompliance> Compliances { get; set; } = new List<PlanCompliance>();
    }
}
