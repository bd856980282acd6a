/*
 * Wraps SiteGroupSite entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteGroupSiteList
    {
        public List<SiteGroupSite> Sites { get; set; } = new List<SiteGroupSite>();
    }
}
