/*
 * Wrapper for site-group items. The list starts empty, so readers get zero items rather than null
 * unless a sender assigns null.
 */
namespace Cosmos.Security.Contracts.Get
{
    using System.Collections.Generic;

    public class UserAssociatedSiteGroupList
    {
        public List<UserAssociatedSiteGroupListItem> SiteGroups { get; set; } =
            new List<UserAssociatedSiteGroupListItem>();
    }
}
