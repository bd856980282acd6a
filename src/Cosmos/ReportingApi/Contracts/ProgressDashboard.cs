/*
 * Lists PlanProgress entries in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class ProgressDashboard
    {
        public List<PlanProgress> Plans { get; set; } = new List<PlanProgress>();
    }
}
