/*
 * Three known reference points plus an elevation offset. Any point may be null, and a
 * KnownPointNotSpecified code exists for an absent point.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class ThreePointTransformationPost
    {
        public KnownPointPost KnownPoint1 { get; set; }
        public KnownPointPost KnownPoint2 { get; set; }
        public KnownPointPost KnownPoint3 { get; set; }
        public decimal ElevationOffset { get; set; }
    }
}
