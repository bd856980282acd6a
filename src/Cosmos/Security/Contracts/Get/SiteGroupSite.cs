/*
 * A site reduced to its Guid, name and deletion flag.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupSite
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
    }
}
