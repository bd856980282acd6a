/*
 * Activation input: a license id, machine identity strings, and the application version, stage and
 * signing thumbprint.
 */
using Cosmos.Contracts.Api.Swagger;
using System;

namespace Cosmos.ExternalApi.Contracts.Post
{
    [ExcludeFromApiDocument("customer")]
    public class DesktopInstallationLicenseActivation
    {
        public Guid LicenseId { get; set; }
        public string ComputerHash { get; set; }
        public string ComputerName { get; set; }
        public string LocalUsername { get; set; }
        /// <summary>
        /// Version and stage are free strings, and no format is checked here.
        /// </summary>
        public string ApplicationVersion { get; set; }
        public string ApplicationStage { get; set; }
        public string SigningThumbprint { get; set; }
    }
}
