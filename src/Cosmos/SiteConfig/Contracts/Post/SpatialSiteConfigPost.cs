/*
 * Spatial request body holding both a three-point transform and a WKT transform string; WktInvalid
 * is the code tied to the string.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class SpatialSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.Spatial;
        public ThreePointTransformationPost ThreePointTransform { get; set; }
        public string WktTransform { get; set; }
    }
}
