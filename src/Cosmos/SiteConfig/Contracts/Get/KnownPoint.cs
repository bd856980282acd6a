/*
 * One reference point given as both latitude/longitude and easting/northing coordinates.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class KnownPoint
    {
        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }

        public decimal Easting { get; set; }

        public decimal Northing { get; set; }
    }
}
