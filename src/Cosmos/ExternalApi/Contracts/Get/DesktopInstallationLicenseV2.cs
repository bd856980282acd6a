/*
 * Like DesktopInstallationLicense, but the details arrive as a plain string rather than an object.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.ExternalApi.Contracts.Get
{
    [ExcludeFromApiDocument("customer")]
    public class DesktopInstallationLicenseV2
    {
        public string LicenseDetails { get; set; }
        public string LicenseSignature { get; set; }
    }
}
