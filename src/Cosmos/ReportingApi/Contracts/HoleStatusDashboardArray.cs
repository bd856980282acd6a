/*
 * Wraps several hole status dashboards in one list, which starts null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleStatusDashboardArray
    {
        public List<HoleStatusDashboard> Dashboards { get; set; }
    }
}
