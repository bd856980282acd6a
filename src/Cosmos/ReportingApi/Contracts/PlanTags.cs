/*
 * Holds a plan's tag categories in a list that starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanTags
    {
        public List<PlanTagCategory> Categories { get; set; } = new List<PlanTagCategory>();
    }
}
