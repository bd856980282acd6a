/*
 * Site config for spatial settings, holding a three-point transformation and a WktTransform
 * string.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class SpatialSiteConfig : SiteConfig
    {
	    public override SiteConfigType Type => SiteConfigType.Spatial;

        public ThreePointTransformation ThreePointTransform { get; set; }

        public string WktTransform { get; set; }
    }
}
