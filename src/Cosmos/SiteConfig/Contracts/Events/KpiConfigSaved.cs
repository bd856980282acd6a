/*
 * Event payload listing the site's KPI definitions; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class KpiConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.Kpi;
        
        public List<Kpi> Kpis { get; set; } = new List<Kpi>();
    }
}
