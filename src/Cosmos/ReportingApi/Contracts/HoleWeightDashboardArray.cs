/*
 * Wraps several hole weight dashboards in a single list, which starts null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleWeightDashboardArray
    {
        public List<HoleWeightDashboard> Dashboards { get; set; }
    }
}
