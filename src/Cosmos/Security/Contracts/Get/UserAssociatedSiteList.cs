/*
 * Site items wrapper; Sites starts empty and is null only if explicitly assigned.
 */
namespace Cosmos.Security.Contracts.Get
{
    using System.Collections.Generic;

    public class UserAssociatedSiteList
    {
        public List<UserAssociatedSiteListItem> Sites { get; set; } = new List<UserAssociatedSiteListItem>();
    }
}
