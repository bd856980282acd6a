/*
 * Event payload listing the site's points of interest; the list starts empty rather than null when
 * unset.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class PointOfInterestConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.PointOfInterest;

        public List<PointOfInterest> PointsOfInterest { get; set; } = new List<PointOfInterest>();
    }
}
