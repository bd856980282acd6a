/*
 * One license in a list, with its site, application, add-ons, seat counts and expiry.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ExternalApi.Contracts.Get
{
    public class DesktopLicenseListItem
    {
        public Guid LicenseId { get; set; }
        public Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string ApplicationCode { get; set; }
        public string ApplicationName { get; set; }
        /// <summary>
        /// Seats and AvailableSeats are independent ints, and nothing here keeps one within the
        /// other.
        /// </summary>
        public int Seats { get; set; }
        public int AvailableSeats { get; set; }
        public List<string> Addons { get; set; }
        public DateTime ExpiryDate { get; set; }
    }
}
