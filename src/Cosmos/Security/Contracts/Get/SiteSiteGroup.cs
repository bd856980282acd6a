/*
 * Read model naming a site group by its identifier.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteSiteGroup
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
