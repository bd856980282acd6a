/*
 * Holds PlanEnviroTrackEvent entries; the list is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class EnviroTrackEventsDashboard
    {
        public List<PlanEnviroTrackEvent> Events { get; set; }
    }
}
