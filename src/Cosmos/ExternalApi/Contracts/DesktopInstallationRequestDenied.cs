/*
 * Carries a denial as three free-form strings, each null unless assigned.
 */
namespace Cosmos.ExternalApi.Contracts
{
    public class DesktopInstallationRequestDenied
    {
        public string Code { get; set; }
        public string Reason { get; set; }
        public string Message { get; set; }
    }
}
