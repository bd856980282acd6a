/*
 * Thrown for a type value that cannot be mapped. The value is trimmed for the message, and a null
 * value prints as empty quotes.
 */
namespace Cosmos.SiteConfig.Contracts
{
    public class UnsupportedSiteConfigTypeException : InvalidSiteConfigException
    {
        public UnsupportedSiteConfigTypeException(string type)
            : base($"Could not deserialize site configuration. SiteConfigType '{type?.Trim()}' is not supported.", ErrorDetailReason.UnsupportedSiteConfigType, null, null)
        {
        }
    }
}
