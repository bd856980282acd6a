/*
 * Wraps a list of site users in one property; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserList
    {
        public List<SiteUser> Users { get; set; } = new List<SiteUser>();
    }
}
