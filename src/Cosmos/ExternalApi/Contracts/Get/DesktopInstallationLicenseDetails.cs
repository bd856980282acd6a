/*
 * Describes a desktop installation license in fifteen properties. The Newtonsoft.Json Order values
 * 1 to 15 pin the serialized field order to those numbers instead of reflection order.
 * DesktopInstallationLicense embeds this type beside a signature string.
 */
using Cosmos.Contracts.Api.Swagger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cosmos.ExternalApi.Contracts.Get
{
    /// <summary>
    /// Any use of this type compiles with a warning carrying the message shown.
    /// </summary>
    [Obsolete("Use DesktopInstallationLicenseDetailsV2")]
    public class DesktopInstallationLicenseDetails
    {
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
        /// Addons has no initializer, so it is null unless assigned.
        /// </summary>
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

        /// <summary>
        /// Dates left unset hold DateTime.MinValue, not null.
        /// </summary>
        [JsonProperty(Order = 13)]
        public DateTime GeneratedDate { get; set; }

        [JsonProperty(Order = 14)]
        public DateTime ExpiryDate { get; set; }

        [JsonProperty(Order = 15)]
        public DateTime SiteLicenseExpiryDate { get; set; }
    }
}
