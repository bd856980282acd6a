/*
 * Read model wrapping site group users in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupUserList
    {
        public List<SiteGroupUser> Users { get; set; } = new List<SiteGroupUser>();
    }
}
