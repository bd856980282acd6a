/*
 * Read-side device configuration with location-tracking settings; its Type is fixed to Device.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class DeviceSiteConfig : SiteConfig
    {
        public override SiteConfigType Type { get; } = SiteConfigType.Device;
        public bool EnableLocationTracking { get; set; }
        public int LocationTrackingRadius { get; set; }
    }
}
