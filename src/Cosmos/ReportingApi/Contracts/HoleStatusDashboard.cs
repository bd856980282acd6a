/*
 * Groups one plan's StatusHole rows under its Guid. Holes is null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleStatusDashboard
    {
        public Guid PlanId { get; set; }
        public List<StatusHole> Holes { get; set; }
    }
}
