using System;

namespace Cosmos.PlanMetadata.Contracts.Get
{
    /// <summary>
    /// Represents a single KPI value, with date modified and date created.
    /// </summary>
    public class Kpi
    {
        /// <summary>
        /// Identifies the KPI definition this value belongs to.
        /// </summary>
        public Guid KpiId { get; set; }
        public decimal Value { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
