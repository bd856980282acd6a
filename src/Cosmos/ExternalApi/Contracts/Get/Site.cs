/*
 * A site record with location, time zone, a deleted flag and created and modified timestamps.
 */
using System;

namespace Cosmos.ExternalApi.Contracts.Get
{
    public class Site
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public SiteType Type { get; set; }
        public string TimeZone { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// The coordinates are nullable, so a missing position is null rather than 0.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
