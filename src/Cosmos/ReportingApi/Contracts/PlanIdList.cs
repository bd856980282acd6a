/*
 * Carries plan Guids in a list that starts null and does not prevent duplicates.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanIdList
    {
        public List<Guid> PlanIds { get; set; }
    }
}
