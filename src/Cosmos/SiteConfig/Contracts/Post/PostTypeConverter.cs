/*
 * Maps between SiteConfigType values and the request classes in both directions. ConfigTypeToType
 * creates the empty instance that SiteConfigPostJsonConverter fills, and TypeToConfigType recovers
 * the enum value from a generic type argument. Both methods list the same eleven pairs, so a new
 * configuration type must be added to each, or that direction throws ArgumentOutOfRangeException.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public static class PostTypeConverter
    {
        /// <summary>
        /// Returns a new instance on each call, so every deserialization populates its own object.
        /// </summary>
        public static SiteConfigPost ConfigTypeToType(SiteConfigType configType)
        {
            switch (configType)
            {
                case SiteConfigType.Kpi: return new KpiSiteConfigPost();
                case SiteConfigType.PlanTag: return new PlanTagSiteConfigPost();
                case SiteConfigType.Spatial: return new SpatialSiteConfigPost();
                case SiteConfigType.Tolerance: return new ToleranceSiteConfigPost();
                case SiteConfigType.PointOfInterest: return new PointOfInterestSiteConfigPost();
                case SiteConfigType.Tadpole: return new TadpoleSiteConfigPost();
                case SiteConfigType.RequiredPlanDocumentation: return new RequiredPlanDocumentationSiteConfigPost();
                case SiteConfigType.HotGround: return new HotGroundSiteConfigPost();
                case SiteConfigType.Product: return new ProductSiteConfigPost();
                case SiteConfigType.BlastControl: return new BlastControlSiteConfigPost();
                case SiteConfigType.Device: return new DeviceSiteConfigPost();
                // Reached for values with no case, including undefined numbers that Enum.TryParse
                // accepts. SiteConfigPostJsonConverter catches this exception and reports an
                // unsupported type.
                default: throw new ArgumentOutOfRangeException($"Type is not supported: '{configType}'");
            }
        }

        /// <summary>
        /// Compares exact types. For example, T = KpiSiteConfigPost returns Kpi at the first test,
        /// while a subclass of KpiSiteConfigPost matches nothing and throws.
        /// </summary>
        public static SiteConfigType TypeToConfigType<T>()
            where T : SiteConfigPost
        {
            if (typeof(T) == typeof(KpiSiteConfigPost)) { return SiteConfigType.Kpi; }
            if (typeof(T) == typeof(PlanTagSiteConfigPost)) { return SiteConfigType.PlanTag; }
            if (typeof(T) == typeof(SpatialSiteConfigPost)) { return SiteConfigType.Spatial; }
            if (typeof(T) == typeof(ToleranceSiteConfigPost)) { return SiteConfigType.Tolerance; }
            if (typeof(T) == typeof(PointOfInterestSiteConfigPost)) { return SiteConfigType.PointOfInterest; }
            if (typeof(T) == typeof(TadpoleSiteConfigPost)) { return SiteConfigType.Tadpole; }
            if (typeof(T) == typeof(RequiredPlanDocumentationSiteConfigPost)) { return SiteConfigType.RequiredPlanDocumentation; }
            if (typeof(T) == typeof(HotGroundSiteConfigPost)) { return SiteConfigType.HotGround; }
            if (typeof(T) == typeof(ProductSiteConfigPost)) { return SiteConfigType.Product; }
            if (typeof(T) == typeof(BlastControlSiteConfigPost)) { return SiteConfigType.BlastControl; }
            if (typeof(T) == typeof(DeviceSiteConfigPost)) { return SiteConfigType.Device; }

            throw new ArgumentOutOfRangeException("Type is not supported: " + typeof(T).Name);
        }
    }
}
