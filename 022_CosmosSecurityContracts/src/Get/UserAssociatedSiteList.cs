/*
 * Wraps the sites associated with a user; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class UserAssociatedSiteList
    {
        public List<UserAssociatedSiteListItem> Sites { get; set; } = new List<UserAssociatedSiteListItem>();
    }
}
