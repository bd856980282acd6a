/*
 * Wraps license list items in a list that starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.ExternalApi.Contracts.Get
{
    public class AvailableDesktopLicenseList
    {
        public List<DesktopLicenseListItem> Licenses { get; set; } = new List<DesktopLicenseListItem>();
    }
}
