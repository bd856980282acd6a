/*
 * Wraps the site groups associated with a user; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class UserAssociatedSiteGroupList
    {
        public List<UserAssociatedSiteGroupListItem> SiteGroups { get; set; } = new List<UserAssociatedSiteGroupListItem>();
    }
}
