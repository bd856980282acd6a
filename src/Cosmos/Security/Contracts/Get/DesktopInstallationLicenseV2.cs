/*
 * Holds LicenseDetails as a string rather than a typed object, beside its signature string.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Security.Contracts.Get
{
	[ExcludeFromApiDocument("customer")]
	public class DesktopInstallationLicenseV2
	{
		public string LicenseDetails { get; set; }
		public string LicenseSignature { get; set; }
	}
}
