using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    /// <summary>
    /// Hole comments for a plan
    /// </summary>
    public class PlanHoleComments
    {
        /// <summary>
        /// Comments starts as an empty list, so a plan with no comments serialises an empty array.
        /// </summary>
        public Guid PlanId { get; set; }
        public List<PlanHoleComment> Comments { get; set; } = new List<PlanHoleComment>();
    }
}
