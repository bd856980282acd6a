/*
 * Wraps a list of SiteUser objects that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserArray
    {
        public List<SiteUser> Users { get; set; } = new List<SiteUser>();
    }
}
