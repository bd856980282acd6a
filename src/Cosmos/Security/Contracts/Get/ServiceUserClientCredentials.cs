/*
 * Pairs a client id string with a client secret string.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class ServiceUserClientCredentials {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
