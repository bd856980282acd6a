/*
 * Site config holding the site's plan tag category definitions; the list starts empty rather than
 * null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class PlanTagSiteConfig : SiteConfig
    {
        public override SiteConfigType Type => SiteConfigType.PlanTag;

        public List<PlanTagCategoryDefinition> Categories { get; set; } = new List<PlanTagCategoryDefinition>();
    }
}
