/*
 * Pairs a latest version with a minimum supported version, both plain strings.
 */
namespace Cosmos.ExternalApi.Contracts.Get
{
    public class ApplicationReleaseLifecycle
    {
        public string LatestVersion { get; set; }
        public string MinimumSupportedVersion { get; set; }
    }
}
