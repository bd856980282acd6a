/*
 * Full site record: type, customer, time zone, country, optional coordinates, SystemOfMeasurement,
 * integration contact, an optional plant site group, the C4CShipTo value, a deletion flag and
 * timestamps.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class Site
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public SiteType Type { get; set; }
        public string Customer { get; set; }
        public string TimeZone { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// Latitude and Longitude are separate nullable decimals, so either one may be null without
        /// the other.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public SystemOfMeasurement SystemOfMeasurement { get; set; }
        public string IntegrationContactName { get; set; }
        public string IntegrationContactEmail { get; set; }
        public Guid? PlantSiteGroupId { get; set; }
        public string PlantSiteGroupName { get; set; }
        public string C4CShipTo { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
    }
}
