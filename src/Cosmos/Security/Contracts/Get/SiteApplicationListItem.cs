/*
 * Has the same fields as ApplicationListItem plus a CanAdminLicenses flag; Addons starts as an
 * empty list.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteApplicationListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public ApplicationType Type { get; set; }
        public List<string> Addons { get; set; } = new List<string>();
        public bool IsLicensable { get; set; }
        public bool CanAdminLicenses { get; set; }
        public bool IsDeleted { get; set; }
        public string PermissionSystemCode { get; set; }
    }
}
