/*
 * Wraps ExpiringLicenseListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class ExpiringLicenseList
    {
        public List<ExpiringLicenseListItem> Licenses { get; set; } = new List<ExpiringLicenseListItem>();
    }
}
