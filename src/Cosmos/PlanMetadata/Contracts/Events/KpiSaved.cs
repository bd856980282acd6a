/*
 * Event data for a saved KPI value. Its Id is built from the plan and KPI ids rather than stored.
 */
using System;

namespace Cosmos.PlanMetadata.Contracts.Events
{
    /// <summary>
    /// A KPI indicator.
    /// </summary>
    public class KpiSaved : EventSavedBase
    {
        /// <summary>
        /// Joins the two Guids, each in default hyphenated form, with an underscore, so the same
        /// plan and KPI pair always yields the same id.
        /// </summary>
        public static string GetId(Guid planId, Guid kpiId)
        {
            return $"{planId}_{kpiId}";
        }

        /// <summary>
        /// The id of the object saved.
        /// </summary>
        public override string Id => GetId(PlanId, KpiId);
        public Guid KpiId { get; set; }

        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }

        public decimal Value { get; set; }
        public bool IsDeleted { get; set; }

        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
    }
}
