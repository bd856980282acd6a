/*
 * Thrown when a site-configuration body lacks a type key; it fixes the reason to
 * MissingSiteConfigType and supplies its own message.
 */
namespace Cosmos.SiteConfig.Contracts
{
    public class MissingSiteConfigTypeException : InvalidSiteConfigException
    {
        private const string ErrorMessage = "Could not deserialize the specified site configuration. Site configuration type not specified in the request body.";
        public MissingSiteConfigTypeException()
            : base(ErrorMessage, ErrorDetailReason.MissingSiteConfigType, null, null)
        {
        }
    }
}
