/*
 * Product request body. The two temperatures have TooLow/TooHigh codes, and the flag has its own
 * code, InvalidUseMaxVerticalChargeLengthInsteadOfCriticalDensity.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class ProductSiteConfigPost : SiteConfigPost
    {
        public override SiteConfigType Type { get; } = SiteConfigType.Product;
        public bool EnableCalculatedDensity { get; set; }
        public bool UseMaxVerticalChargeLengthInsteadOfCriticalDensity { get; set; }
        public decimal InitialTemperature { get; set; }
        public decimal FinalTemperature { get; set; }
    }
}
