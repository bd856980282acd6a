/*
 * Points-of-interest request body. PointsOfInterest starts empty, so an omitted list deserializes
 * as empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class PointOfInterestSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.PointOfInterest;
        public List<PointOfInterestDefinitionPost> PointsOfInterest { get; set; } = new List<PointOfInterestDefinitionPost>();
    }
}
