/*
 * Site summary that matches SiteListItem field for field, except that it carries no ResourceRole.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteListItemV4
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public SiteType Type { get; set; }
        public string Customer { get; set; }
        public string CountryCode { get; set; }
        public bool IsDeleted { get; set; }
    }
}
