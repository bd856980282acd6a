/*
 * License entry that carries its site's id, name, type and country code inline, unlike
 * SiteExpiringLicenseListItem, which has only a CountryCode and no site id or name.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class ExpiringLicenseListItem
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public SiteType SiteType { get; set; }
        public string SiteCountryCode { get; set; }
        public string ApplicationName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public int Seats { get; set; }
        public CommercialStatus CommercialStatus { get; set; }
        public DateTime ExpiryDate { get; set; }
    }
}
