/*
 * Wrapper whose Users list starts empty rather than null.
 */
namespace Cosmos.Security.Contracts.Get
{
    using System.Collections.Generic;

    public class SiteUserV4List
    {
        public List<SiteUserV4> Users { get; set; } = new List<SiteUserV4>();
    }
}
