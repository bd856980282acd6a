/*
 * Site group summary with a ResourceRole value; SiteGroupListItemV4 has the same fields without
 * it.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public ResourceRole Role { get; set; }
    }
}
