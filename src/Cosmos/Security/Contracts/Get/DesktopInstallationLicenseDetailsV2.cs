/*
 * The same license record as DesktopInstallationLicenseDetails with ApplicationVersion added;
 * JsonProperty Order runs from 1 to 16, so Newtonsoft writes the properties in this fixed
 * sequence.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;
using Newtonsoft.Json;

namespace Cosmos.Security.Contracts.Get
{
	[ExcludeFromApiDocument("customer")]
    public class DesktopInstallationLicenseDetailsV2
    {
        /// <summary>
        /// Changing these Order values changes the serialized text, and any consumer that compares
        /// or verifies that text depends on it.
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
        /// <summary>
        /// Inserted at order 7, which moves every later property one place from the older class:
        /// for example, Addons goes from 7 to 8 and SiteLicenseExpiryDate from 15 to 16.
        /// </summary>
        [JsonProperty(Order = 7)]
        public string ApplicationVersion { get; set; }
        [JsonProperty(Order = 8)]
        public List<string> Addons { get; set; }
        [JsonProperty(Order = 9)]
        public string ComputerHash { get; set; }
        [JsonProperty(Order = 10)]
        public string ComputerName { get; set; }
        [JsonProperty(Order = 11)]
        public string LocalUsername { get; set; }
        [JsonProperty(Order = 12)]
        public string IssuedTo { get; set; }
        [JsonProperty(Order = 13)]
        public string SigningThumbprint { get; set; }
        [JsonProperty(Order = 14)]
        public DateTime GeneratedDate { get; set; }
        [JsonProperty(Order = 15)]
        public DateTime ExpiryDate { get; set; }
        /// <summary>
        /// Date the license expires on the site.
        /// </summary>
        [JsonProperty(Order = 16)]
        public DateTime SiteLicenseExpiryDate { get; set; }
    }
}
