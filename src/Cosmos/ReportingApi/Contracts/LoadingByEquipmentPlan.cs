/*
 * Groups LoadingByEquipmentHole entries under one plan Guid. Holes starts null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class LoadingByEquipmentPlan
    {
        public Guid PlanId { get; set; }
        public List<LoadingByEquipmentHole> Holes { get; set; }
    }
}
