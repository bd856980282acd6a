/*
 * Blast-control request body. Type is fixed to BlastControl, so the concrete class decides it, not
 * the JSON value.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class BlastControlSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.BlastControl;
        public bool CalculateAdjustedDesignLength { get; set; }
        public string PlanGroup1Name { get; set; }
    }
}
