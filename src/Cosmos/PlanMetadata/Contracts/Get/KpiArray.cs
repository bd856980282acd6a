using System.Collections.Generic;

namespace Cosmos.PlanMetadata.Contracts.Get
{
    /// <summary>
    /// Represents a list of Kpi objects.
    /// </summary>
    public class KpiArray
    {
        /// <summary>
        /// No initializer, so this list is null until assigned.
        /// </summary>
        public List<Kpi> Kpis { get; set; }
    }
}
