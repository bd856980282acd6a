/*
 * The license id and machine identity strings of the activation input, without version, stage or
 * thumbprint.
 */
using System;

namespace Cosmos.ExternalApi.Contracts.Post
{
    public class DesktopInstallationLicenseRequest
    {
        public Guid LicenseId { get; set; }
        public string ComputerHash { get; set; }
        public string ComputerName { get; set; }
        public string LocalUsername { get; set; }
    }
}
