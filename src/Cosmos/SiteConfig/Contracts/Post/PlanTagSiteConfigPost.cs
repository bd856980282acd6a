/*
 * Plan-tag request body. Categories starts empty, so leaving it out of the JSON gives an empty
 * list.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class PlanTagSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.PlanTag;
        public List<PlanTagCategoryDefinitionPost> Categories { get; set; } = new List<PlanTagCategoryDefinitionPost>();
    }
}
