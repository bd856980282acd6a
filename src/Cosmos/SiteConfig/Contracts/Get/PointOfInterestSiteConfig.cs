/*
 * Site config listing the site's point of interest definitions; the list starts empty rather than
 * null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class PointOfInterestSiteConfig : SiteConfig
    {
        public override SiteConfigType Type => SiteConfigType.PointOfInterest;

        public List<PointOfInterestDefinition> PointsOfInterest { get; set; } = new List<PointOfInterestDefinition>();
    }
}
