/*
 * Sends a plan's strata intervals as a site event, keyed by PlanId.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api;

namespace Cosmos.Holes.Contracts.Events
{
    public class PlanStrataSaved : SiteIntegrationEvent
    {
        public Guid PlanId { get; set; }

        public List<StrataIntervalDefinition> StrataIntervalDefinitions { get; set; }
    }
}
