/*
 * Carries a license id and the installation's computer hash, computer name and local username, the
 * same four fields as DesktopInstallationLicenseRequest, plus application version, stage and
 * signing thumbprint.
 */
using Cosmos.Contracts.Api.Swagger;
using System;

namespace Cosmos.Security.Contracts.Post
{
    [ExcludeFromApiDocument("customer")]
    public class DesktopInstallationLicenseActivation
    {
        public Guid LicenseId { get; set; }
        public string ComputerHash { get; set; }
        public string ComputerName { get; set; }
        public string LocalUsername { get; set; }
        public string ApplicationVersion { get; set; }
        public string ApplicationStage { get; set; }
        public string SigningThumbprint { get; set; }
    }
}
