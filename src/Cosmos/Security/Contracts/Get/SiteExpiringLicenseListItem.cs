/*
 * Expiring-license entry with application name and type, seats, commercial status, expiry date and
 * a CountryCode, but no site id or name.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteExpiringLicenseListItem
    {
        public Guid Id { get; set; }
        public string ApplicationName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public int Seats { get; set; }
        public CommercialStatus CommercialStatus { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string CountryCode { get; set; }
    }
}
