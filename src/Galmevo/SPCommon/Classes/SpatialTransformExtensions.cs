/*
 * Converts a Cosmos site configuration into the spatial transform used here. It copies three known
 * points and an elevation offset, and prefers a WKT transform when one is given.
 */
using Galmevo.EVLibrary.Classes;
using CosmosSiteConfigContractsGet = Cosmos.SiteConfig.Contracts.Get;

namespace Galmevo.SPCommon.Classes
{
	public class SpatialTransformExtensions
	{
		/// <summary>
		/// A missing three-point section gives null known points and an offset of 0. UseThreeKnown
		/// is true only when the WKT text is null or empty.
		/// </summary>
		public static EVSpatialTransform SpatialTransformFromCosmos(CosmosSiteConfigContractsGet.SpatialSiteConfig config)
		{
			return new EVSpatialTransform
			{
				KnownPoint1 = SpatialTransformKnownPointFromCosmos(config.ThreePointTransform?.KnownPoint1),
				KnownPoint2 = SpatialTransformKnownPointFromCosmos(config.ThreePointTransform?.KnownPoint2),
				KnownPoint3 = SpatialTransformKnownPointFromCosmos(config.ThreePointTransform?.KnownPoint3),
				ElevationOffset = (double)(config.ThreePointTransform?.ElevationOffset ?? 0),
				WktTransform = config.WktTransform,
				UseThreeKnown = string.IsNullOrEmpty(config.WktTransform)
			};
		}

		public static EVSpatialTransformKnownPoint SpatialTransformKnownPointFromCosmos(CosmosSiteConfigContractsGet.KnownPoint knownPoint)
		{
			// A null point maps to null instead of throwing.
			if (knownPoint == null) return null;
			
			return new EVSpatialTransformKnownPoint
			{
				Latitude = (double)knownPoint.Latitude,
				Longitude = (double)knownPoint.Longitude,
				Easting = (double)knownPoint.Easting,
				Northing = (double)knownPoint.Northing
			};
		}
	}
}
