/*
 * Carries a token string and a base URL string, both settable.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class BlobSasToken
    {
        public string Token { get; set; }
        public string BaseUrl { get; set; }
    }
}
