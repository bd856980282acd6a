/*
 * Wraps SiteUser entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserList
    {
        public List<SiteUser> Users { get; set; } = new List<SiteUser>();
    }
}
