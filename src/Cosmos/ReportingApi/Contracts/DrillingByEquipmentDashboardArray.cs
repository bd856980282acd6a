/*
 * Collects dashboards in a list that is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingByEquipmentDashboardArray
    {
        public List<DrillingByEquipmentDashboard> Dashboards { get; set; }
    }
}
