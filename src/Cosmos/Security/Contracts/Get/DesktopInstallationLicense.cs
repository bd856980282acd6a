/*
 * Pairs a typed details object, whose class is marked Obsolete, with a signature string.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class DesktopInstallationLicense
    {
        public DesktopInstallationLicenseDetails LicenseDetails { get; set; }
        public string LicenseSignature { get; set; }
    }
}
