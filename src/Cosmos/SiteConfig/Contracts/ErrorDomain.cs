/*
 * Supplies the error domain string "SiteConfig", which InvalidSiteConfigException puts on each
 * ErrorDetail.
 */
namespace Cosmos.SiteConfig.Contracts
{
    public class ErrorDomain
    {
        public const string Name = nameof(SiteConfig);
    }
}
