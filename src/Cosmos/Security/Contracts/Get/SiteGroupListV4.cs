/*
 * Wraps SiteGroupListItemV4 entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupListV4
    {
        public List<SiteGroupListItemV4> SiteGroups { get; set; } = new List<SiteGroupListItemV4>();
    }
}
