/*
 * Three known reference points plus an elevation offset, together describing a three-point
 * coordinate transformation.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
	public class ThreePointTransformation
	{
		public KnownPoint KnownPoint1 { get; set; }

		public KnownPoint KnownPoint2 { get; set; }

		public KnownPoint KnownPoint3 { get; set; }

		public decimal ElevationOffset { get; set; }
	}
}
