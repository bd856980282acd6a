/*
 * Wraps SiteExpiringLicenseListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteExpiringLicenseList
    {
        public List<SiteExpiringLicenseListItem> Licenses { get; set; } = new List<SiteExpiringLicenseListItem>();
    }
}
