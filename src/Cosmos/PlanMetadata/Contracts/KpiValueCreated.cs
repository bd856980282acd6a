using System;

namespace Cosmos.PlanMetadata.Contracts
{
    /// <summary>
    /// An event for recording that a new value for the specified KPI for the plan was entered by the user.
    /// </summary>
    public class KpiValueCreated
    {
        /// <summary>
        /// Carries only identifiers and no value, so a consumer must look the value up.
        /// </summary>
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public Guid KpiId { get; set; }
    }
}
