/*
 * Wraps a list of SiteUserV4 entries in one property; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserV4List
    {
        public List<SiteUserV4> Users { get; set; } = new List<SiteUserV4>();
    }
}
