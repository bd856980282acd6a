namespace Cosmos.Contracts.Api.Swagger
{
    /// <summary>
    /// Audiences an API document is written for; the values are the ExternalApiDocs document
    /// names that ExcludeFromApiDocumentAttribute compares against.
    /// </summary>
    public static class Audience
    {
        public const string Customer = ExternalApiDocs.customer;
    }
}
