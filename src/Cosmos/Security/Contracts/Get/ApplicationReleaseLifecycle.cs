/*
 * Carries only the latest and minimum supported version strings, the same pair that Application
 * exposes.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class ApplicationReleaseLifecycle
    {
        public string LatestVersion { get; set; }
        public string MinimumSupportedVersion { get; set; }
    }
}
