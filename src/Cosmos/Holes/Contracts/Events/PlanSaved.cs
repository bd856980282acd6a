/*
 * Carries a plan's identity, site, name, fired and deleted state, timestamps and the users behind
 * changes, as one flat event. Unlike the other plan events, it does not derive from
 * SiteIntegrationEvent. It declares its own Id and SiteId, and neither gets a default, so both
 * stay empty unless the sender sets them.
 */
using System;
using Cosmos.Contracts.Api;
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Events
{
    // We need this event at the time of import
    public class PlanSaved
    {
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public string Name { get; set; }

        public bool IsUnderground { get; set; }

        public string PlanGroup1 { get; set; }

        public bool KeepOnFieldDeviceUntilPlanGroup1Complete { get; set; }

        public bool IsFired { get; set; }

        /// <summary>
        /// Set only when fired; null otherwise, next to the IsFired flag.
        /// </summary>
        public DateTime? DateFired { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// Set only when deleted; null otherwise, next to the IsDeleted flag.
        /// </summary>
        public DateTime? DateDeleted { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public string CreatedBy { get; set; }

        public string LastDesignUpdateBy { get; set; }

        public string FiredBy { get; set; }
        public string DeletedBy { get; set; }
    }
}
