/*
 * Wraps LicenseListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class LicenseList
    {
        public List<LicenseListItem> Licenses { get; set; } = new List<LicenseListItem>();
    }
}
