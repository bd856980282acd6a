/*
 * Lists per-plan hole comment groups. Each group's Comments list starts empty, but this list
 * starts null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanHoleCommentsArray
    {
        public List<PlanHoleComments> Plans { get; set; }
    }
}
