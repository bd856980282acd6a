/*
 * Ties a plan Id to its holes; Holes has no initializer, so it starts null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingByEquipmentDashboard
    {
        public Guid PlanId { get; set; }
        public List<DrillingByEquipmentHole> Holes { get; set; }
    }
}
