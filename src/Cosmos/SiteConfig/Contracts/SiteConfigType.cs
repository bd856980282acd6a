/*
 * Numbers each kind of site configuration; Unknown is -1, so default(SiteConfigType), zero, is
 * Spatial rather than Unknown.
 */
namespace Cosmos.SiteConfig.Contracts
{
    public enum SiteConfigType
    {
        Unknown = -1,
        Spatial = 0,
        Kpi = 1,
        PlanTag = 2,
        Tolerance = 3,
        PointOfInterest = 4,
        Tadpole = 5,
        RequiredPlanDocumentation = 6,
        HotGround = 7,
        Product = 8,
        BlastControl = 9,
        Device = 10
    }
}
