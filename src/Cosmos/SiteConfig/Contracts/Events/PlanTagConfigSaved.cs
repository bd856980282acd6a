/*
 * Event payload holding the site's plan tag categories; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class PlanTagConfigSaved : ConfigSaved
    {

        public override SiteConfigType Type => SiteConfigType.PlanTag;

        public List<PlanTagCategory> Categories { get; set; } = new List<PlanTagCategory>();
    }
}
