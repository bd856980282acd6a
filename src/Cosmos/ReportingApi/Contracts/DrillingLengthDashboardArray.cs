/*
 * Lists length dashboards; the list is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingLengthDashboardArray
    {
        public List<DrillingLengthDashboard> Dashboards { get; set; }
    }
}
