/*
 * Ties a plan Id to HoleWithBoosterAndInitiator entries; the list starts null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleItemsPlan
    {
        public Guid PlanId { get; set; }
        public List<HoleWithBoosterAndInitiator> Holes { get; set; }
    }
}
