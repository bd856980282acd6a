/*
 * Pairs a site id with a site configuration type.
 */
using System;

namespace Cosmos.SiteConfig.Contracts
{
    public class SiteConfigCreated
    {
        public Guid SiteId { get; set; }
        public SiteConfigType Type { get; set; }
    }
}
