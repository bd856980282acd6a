/*
 * Maps KPI Guids to decimal values for one plan. The dictionary starts empty and holds at most one
 * value per KPI.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanKpiValues
    {
        public Guid PlanId { get; set; }
        public Dictionary<Guid, decimal> Kpis { get; set; } = new Dictionary<Guid, decimal>();
    }
}
