/*
 * Site summary with type, customer, country code, a deletion flag and a ResourceRole;
 * SiteListItemV4 is identical except that it has no Role.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public SiteType Type { get; set; }
        public string Customer { get; set; }
        public string CountryCode { get; set; }
        public bool IsDeleted { get; set; }
        public ResourceRole Role { get; set; }
    }
}
