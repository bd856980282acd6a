/*
 * One reference point given in both geographic and grid coordinates, all as decimals.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class KnownPointPost
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public decimal Easting { get; set; }
        public decimal Northing { get; set; }
    }
}
