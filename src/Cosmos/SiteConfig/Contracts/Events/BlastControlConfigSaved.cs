/*
 * Event payload for a saved blast control configuration, carrying one flag and one plan group
 * name.
 */
namespace Cosmos.SiteConfig.Contracts.Events
{
    public class BlastControlConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.BlastControl;
        
        public bool CalculateAdjustedDesignLength { get; set; }

        public string PlanGroup1Name { get; set; }
    }
}
