/*
 * Carries a single optional API key in a request body.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class EnviroTrackApiKeyPost
{
    public string? ApiKey { get; set; }
}
