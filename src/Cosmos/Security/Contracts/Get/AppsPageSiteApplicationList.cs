/*
 * Array of sites, defaulting to the shared Array.Empty instance instead of null.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class AppsPageSiteApplicationList
    {
        public AppsPageSiteApplicationListItem[] Sites { get; set; } = Array.Empty<AppsPageSiteApplicationListItem>();
    }
}
