/*
 * Flat record of one desktop installation's license: installation, license and site ids,
 * application, computer and user identity, a signing thumbprint and three dates. Each property
 * carries a Newtonsoft JsonProperty Order from 1 to 15, which fixes the sequence in which
 * properties are written to JSON.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;
using Newtonsoft.Json;

namespace Cosmos.Security.Contracts.Get
{
    /// <summary>
    /// Obsolete makes the compiler warn at each use; DesktopInstallationLicenseDetailsV2 has the
    /// same properties plus ApplicationVersion at order 7.
    /// </summary>
    [Obsolete("Use DesktopInstallationLicenseDetailsV2")]
    public class DesktopInstallationLicenseDetails
    {
        /// <summary>
        /// Renumbering or reordering these Order values changes the serialized text, which matters
        /// to anything that compares or verifies that text.
        /// </summary>
        [JsonProperty(Order = 1)]
        public Guid DesktopInstallationId { get; set; }
        [JsonProperty(Order = 2)]
        public Guid LicenseId { get; set; }
        [JsonProperty(Order = 3)]
        public Guid SiteId { get; set; }
        [JsonProperty(Order = 4)]
        public string SiteName { get; set; }
        [JsonProperty(Order = 5)]
        public string ApplicationCode { get; set; }
        [JsonProperty(Order = 6)]
        public string ApplicationName { get; set; }
        [JsonProperty(Order = 7)]
        public List<string> Addons { get; set; }
        [JsonProperty(Order = 8)]
        public string ComputerHash { get; set; }
        [JsonProperty(Order = 9)]
        public string ComputerName { get; set; }
        [JsonProperty(Order = 10)]
        public string LocalUsername { get; set; }
        [JsonProperty(Order = 11)]
        public string IssuedTo { get; set; }
        [JsonProperty(Order = 12)]
        public string SigningThumbprint { get; set; }
        [JsonProperty(Order = 13)]
        public DateTime GeneratedDate { get; set; }
        [JsonProperty(Order = 14)]
        public DateTime ExpiryDate { get; set; }
        /// <summary>
        /// Date the license expires on the site.
        /// </summary>
        [JsonProperty(Order = 15)]
        public DateTime SiteLicenseExpiryDate { get; set; }
    }
}
