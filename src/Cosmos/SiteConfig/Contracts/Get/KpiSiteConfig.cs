/*
 * Site config listing the site's KPI definitions; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class KpiSiteConfig : SiteConfig
    {
        public override SiteConfigType Type => SiteConfigType.Kpi;

        public List<KpiDefinition> Kpis { get; set; } = new List<KpiDefinition>();
    }
}
