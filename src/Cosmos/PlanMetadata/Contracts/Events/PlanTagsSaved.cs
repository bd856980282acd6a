using System;
using System.Collections.Generic;

namespace Cosmos.PlanMetadata.Contracts.Events
{
    /// <summary>
    /// An event for when the plan tags are created, or replaced.
    /// </summary>
    public class PlanTagsSaved : EventSavedBase
    {
        /// <summary>
        /// The id of the object saved.
        /// </summary>
        public override string Id => PlanId.ToString();

        /// <summary>
        /// Id comes from PlanId alone, so each save for a plan reuses the same id, which fits a
        /// replace.
        /// </summary>
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        /// <summary>
        /// Holds the whole tag set, not a change. It is null unless assigned.
        /// </summary>
        public List<string> Tags { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
    }
}
