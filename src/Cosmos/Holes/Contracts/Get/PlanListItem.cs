/*
 * Summarizes one plan for listing with identity, status flags and dates; DateFired and DateDeleted
 * are nullable, while DateCreated and DateModified are not.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsUpdating { get; set; }
        public Guid? LastDesignUpdateId { get; set; }
        public bool IsFired { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime? DateFired { get; set; }
        public DateTime? DateDeleted { get; set; }
    }
}
