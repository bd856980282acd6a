/*
 * Fallback site config for unrecognised type values, reporting Type as Unknown.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class UnknownSiteConfig : SiteConfig
    {
        public override SiteConfigType Type => SiteConfigType.Unknown;
    }
}
