/*
 * Fallback event for unrecognised type values, reporting Type as Unknown.
 */
namespace Cosmos.SiteConfig.Contracts.Events
{
    public class UnknownConfigSaved : ConfigSaved
    {
        public override SiteConfigType Type => SiteConfigType.Unknown;
    }
}
