/*
 * Wraps SiteGroupListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupList
    {
        public List<SiteGroupListItem> SiteGroups { get; set; } = new List<SiteGroupListItem>();
    }
}
