using System;

namespace Cosmos.Security.Contracts.Events
{
    /// <summary>
    /// Shared shape of every site group event: the full site group state.
    /// </summary>
    public class SiteGroupSaved
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime DateModified { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
