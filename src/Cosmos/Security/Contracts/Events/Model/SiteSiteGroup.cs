/*
 * Holds only the Guid of one site group, as used in SiteSaved's SiteGroups list.
 */
using System;

namespace Cosmos.Security.Contracts.Events.Model
{
    public class SiteSiteGroup
    {
        public Guid Id { get; set; }
    }
}
