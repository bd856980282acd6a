/*
 * Event carrying a plan's ring list, with its base fields inherited from SiteIntegrationEvent.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Events
{
    public class PlanRingsSaved : SiteIntegrationEvent
    {
        public Guid PlanId { get; set; }
        public List<Ring> Rings { get; set; }
    }
}
