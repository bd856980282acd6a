/*
 * Site config for product settings: two behaviour flags and an initial and final temperature,
 * stored as decimals.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class ProductSiteConfig : SiteConfig
    {
	    public override SiteConfigType Type => SiteConfigType.Product;

        public bool EnableCalculatedDensity { get; set; }

        public bool UseMaxVerticalChargeLengthInsteadOfCriticalDensity { get; set; }

        public decimal InitialTemperature { get; set; }

        public decimal FinalTemperature { get; set; }
    }
}
