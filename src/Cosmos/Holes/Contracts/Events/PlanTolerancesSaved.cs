/*
 * Sends a plan's tolerance sets, one per hole type, as a site event.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api;

namespace Cosmos.Holes.Contracts.Events
{
    public class PlanTolerancesSaved : SiteIntegrationEvent
    {
        public Guid PlanId { get; set; }
        
        public List<PlanTolerances> PlanTolerances { get; set; }
    }
}
