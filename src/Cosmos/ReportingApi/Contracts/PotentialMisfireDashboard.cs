/*
 * Groups one plan's PotentialMisfireHole rows under its Guid. Holes starts null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PotentialMisfireDashboard
    {
        public Guid PlanId { get; set; }
        public List<PotentialMisfireHole> Holes { get; set; }
    }
}
