/*
 * Read-side blast-control configuration; the property initializer fixes its Type to BlastControl.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class BlastControlSiteConfig : SiteConfig
    {
        public override SiteConfigType Type { get; } = SiteConfigType.BlastControl;
        public bool CalculateAdjustedDesignLength { get; set; }
        public string PlanGroup1Name { get; set; }
    }
}
