/*
 * Event payload for a saved device configuration: a location tracking switch and its radius.
 */
namespace Cosmos.SiteConfig.Contracts.Events
{
    public class DeviceSiteConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.Device;

        public bool EnableLocationTracking { get; set; }

        public int LocationTrackingRadius { get; set; }
    }
}
