/*
 * Holds one plan's identifier with a map of Guid keys to decimal values.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanKpis
    {
        public Guid PlanId { get; set; }
        /// <summary>
        /// Starts empty, not null, so entries can be added right away.
        /// </summary>
        public Dictionary<Guid, decimal> Kpis { get; set; } = new Dictionary<Guid, decimal>();
    }
}
