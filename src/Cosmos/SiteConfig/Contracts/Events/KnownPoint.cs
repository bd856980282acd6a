/*
 * One reference point given both as latitude/longitude and as easting/northing.
 */
namespace Cosmos.SiteConfig.Contracts.Events
{
    public class KnownPoint
    {
        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }

        public decimal Easting { get; set; }

        public decimal Northing { get; set; }
    }
}
