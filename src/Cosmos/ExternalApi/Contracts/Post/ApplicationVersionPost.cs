/*
 * Carries a single application version string, null until assigned.
 */
namespace Cosmos.ExternalApi.Contracts.Post
{
    public class ApplicationVersionPost
    {
        public string ApplicationVersion { get; set; }
    }
}
