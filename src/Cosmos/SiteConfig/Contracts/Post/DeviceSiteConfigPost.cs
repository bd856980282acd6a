/*
 * Device request body holding a tracking flag and an integer radius; a radius failure uses the
 * InvalidLocationTrackingRadius code.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class DeviceSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.Device;
        public bool EnableLocationTracking { get; set; }
        public int LocationTrackingRadius { get; set; }
    }
}
