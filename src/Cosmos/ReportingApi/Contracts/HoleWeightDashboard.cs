/*
 * Groups HoleWeight rows for one plan under its Guid. Holes is null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleWeightDashboard
    {
        public Guid PlanId { get; set; }
        public List<HoleWeight> Holes { get; set; }
    }
}
