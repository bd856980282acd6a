/*
 * Event payload for saved product settings: two behaviour flags and an initial and final
 * temperature, stored as decimals.
 */
namespace Cosmos.SiteConfig.Contracts.Events
{
    public class ProductConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.Product;

        public bool EnableCalculatedDensity { get; set; }

        public bool UseMaxVerticalChargeLengthInsteadOfCriticalDensity { get; set; }

        public decimal InitialTemperature { get; set; }

        public decimal FinalTemperature { get; set; }
    }
}
