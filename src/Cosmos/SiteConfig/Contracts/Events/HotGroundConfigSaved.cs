/*
 * Event payload for saved hot ground settings: a colour for cold ground and, for four higher
 * bands, a decimal threshold paired with a colour.
 */
namespace Cosmos.SiteConfig.Contracts.Events
{
    public class HotGroundConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.HotGround;

        /// <summary>
        /// Cold has a colour but no threshold of its own.
        /// </summary>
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
