/*
 * Maps between SiteConfigType values and the concrete SiteConfig classes in both directions.
 * ConfigTypeToType builds an empty instance for a type value, and TypeToConfigType works backwards
 * from a generic type argument. Both cover the same eleven concrete kinds, so a new kind needs a
 * case in each.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Get
{
	public static class TypeConverter
	{
		/// <summary>
		/// Each call returns a new instance with only default property values set.
		/// </summary>
		public static SiteConfig ConfigTypeToType(SiteConfigType configType)
		{
			switch (configType)
			{
				case SiteConfigType.Kpi:
					return new KpiSiteConfig();
				case SiteConfigType.PlanTag:
					return new PlanTagSiteConfig();
				case SiteConfigType.Product:
					return new ProductSiteConfig();
				case SiteConfigType.HotGround:
					return new HotGroundSiteConfig();
				case SiteConfigType.BlastControl:
					return new BlastControlSiteConfig();
				case SiteConfigType.Device:
					return new DeviceSiteConfig();
				case SiteConfigType.Spatial:
					return new SpatialSiteConfig();
				case SiteConfigType.Tolerance:
					return new ToleranceSiteConfig();
				case SiteConfigType.PointOfInterest:
					return new PointOfInterestSiteConfig();
				case SiteConfigType.Tadpole:
					return new TadpoleSiteConfig();
				case SiteConfigType.RequiredPlanDocumentation:
					return new RequiredPlanDocumentationSiteConfig();
				// Unknown and any undefined number, such as (SiteConfigType)42, land here and give
				// UnknownSiteConfig.
				default:
					return new UnknownSiteConfig();
			}
		}

		/// <summary>
		/// Compares exact types with ==, so a subclass of a listed type does not match and falls
		/// through to the throw.
		/// </summary>
		public static SiteConfigType TypeToConfigType<T>()
			where T : SiteConfig
		{
			Type type = typeof(T);
			if (type != null)
			{
				if (type == typeof(KpiSiteConfig))
				{
					return SiteConfigType.Kpi;
				}

				if (type == typeof(PlanTagSiteConfig))
				{
					return SiteConfigType.PlanTag;
				}

				if (type == typeof(SpatialSiteConfig))
				{
					return SiteConfigType.Spatial;
				}

				if(type == typeof(ToleranceSiteConfig))
				{
					return SiteConfigType.Tolerance;
				}

				if (type == typeof(PointOfInterestSiteConfig))
				{
					return SiteConfigType.PointOfInterest;
				}

				if (type == typeof(TadpoleSiteConfig))
				{
					return SiteConfigType.Tadpole;
				}

				if(type == typeof(RequiredPlanDocumentationSiteConfig))
				{
					return SiteConfigType.RequiredPlanDocumentation;
				}

				if(type == typeof(HotGroundSiteConfig))
				{
					return SiteConfigType.HotGround;
				}

				if (type == typeof(ProductSiteConfig))
				{
					return SiteConfigType.Product;
				}

				if (type == typeof(BlastControlSiteConfig))
				{
					return SiteConfigType.BlastControl;
				}

				if (type == typeof(DeviceSiteConfig))
				{
					return SiteConfigType.Device;
				}
			}

			// UnknownSiteConfig and the abstract SiteConfig also land here, so Unknown maps to a
			// type but not back.
			throw new ArgumentOutOfRangeException($"Type is not supported: {typeof(T).Name}");
		}
	}
}
