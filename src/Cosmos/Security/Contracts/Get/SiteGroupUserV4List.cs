/*
 * Wraps SiteGroupUserV4 entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupUserV4List
    {
        public List<SiteGroupUserV4> Users { get; set; } = new List<SiteGroupUserV4>();
    }
}
