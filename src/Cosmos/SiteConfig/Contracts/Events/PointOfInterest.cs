/*
 * One named point of interest placed by easting, northing and elevation, with an id and a deletion
 * flag.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class PointOfInterest
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public decimal Easting { get; set; }

        public decimal Northing { get; set; }

        public decimal Elevation { get; set; }

        public bool IsDeleted { get; set; }
    }
}
