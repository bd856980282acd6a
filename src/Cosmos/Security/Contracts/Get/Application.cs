/*
 * Full application record with identity, type, licensing flags, version strings and timestamps,
 * all as plain settable properties.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class Application
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public ApplicationType Type { get; set; }
        /// <summary>
        /// Has no initializer, so a new instance holds null here, unlike
        /// ApplicationListItem.Addons, which starts empty.
        /// </summary>
        public List<string> Addons { get; set; }
        public bool IsLicensable { get; set; }
        public string LatestVersion { get; set; }
        public string MinimumSupportedVersion { get; set; }
        public bool AllowAutoExtendLicense { get; set; }
        public bool IsDeleted { get; set; }
        public string PermissionSystemCode { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
