/*
 * Couples a structured details object with a separate signature string, neither checked here.
 */
namespace Cosmos.ExternalApi.Contracts.Get
{
    public class DesktopInstallationLicense
    {
        public DesktopInstallationLicenseDetails LicenseDetails { get; set; }
        public string LicenseSignature { get; set; }
    }
}
