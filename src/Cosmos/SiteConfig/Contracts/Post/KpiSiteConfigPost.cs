/*
 * KPI request body. Kpis starts empty, so omitting it from the JSON leaves an empty list rather
 * than null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class KpiSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.Kpi;
        public List<KpiDefinitionPost> Kpis { get; set; } = new List<KpiDefinitionPost>();
    }
}
