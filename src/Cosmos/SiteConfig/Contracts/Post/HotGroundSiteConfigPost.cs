/*
 * Hot-ground request body with five colours, cold through extreme, separated by four decimal
 * thresholds. The cold band has only a colour, so five colours need four thresholds, and each
 * threshold has TooLow and TooHigh reason codes.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class HotGroundSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.HotGround;
        public string ColdTemperatureColor { get; set; }
        public decimal WarmTemperatureThreshold { get; set; }
        public string WarmTemperatureColor { get; set; }
        public decimal HotTemperatureThreshold { get; set; }
        public string HotTemperatureColor { get; set; }
        public decimal VeryHotTemperatureThreshold { get; set; }
        public string VeryHotTemperatureColor { get; set; }
        public decimal ExtremeTemperatureThreshold { get; set; }
        public string ExtremeTemperatureColor { get; set; }
    }
}
