/*
 * Wraps DesktopLicenseListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class AvailableDesktopLicenseList
    {
        public List<DesktopLicenseListItem> Licenses { get; set; } = new List<DesktopLicenseListItem>();
    }
}
