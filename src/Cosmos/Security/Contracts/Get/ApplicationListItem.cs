/*
 * A slimmer application entry than Application: it drops the version strings, the auto-extend flag
 * and the timestamps but keeps identity, type and licensing fields.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class ApplicationListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public ApplicationType Type { get; set; }
        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        public List<string> Addons { get; set; } = new List<string>();
        public bool IsLicensable { get; set; }
        public bool IsDeleted { get; set; }
        public string PermissionSystemCode { get; set; }
    }
}
