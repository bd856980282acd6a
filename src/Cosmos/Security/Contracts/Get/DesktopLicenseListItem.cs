/*
 * One desktop license per site and application, with seat totals, addons and an expiry date.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class DesktopLicenseListItem
    {
        public Guid LicenseId { get; set; }
        public Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string ApplicationCode { get; set; }
        public string ApplicationName { get; set; }
        public int Seats { get; set; }
        public int AvailableSeats { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until set.
        /// </summary>
        public List<string> Addons { get; set; }
        public DateTime ExpiryDate { get; set; }
    }
}
