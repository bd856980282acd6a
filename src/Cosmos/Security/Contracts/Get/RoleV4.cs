/*
 * Describes one role by code and name, with a Position integer, a nullable ExclusiveGroup, a
 * permission system string, IsGlobal, CanAssign and five Allowed flags.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class RoleV4
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        /// <summary>
        /// Nullable int, so null is distinct from group 0.
        /// </summary>
        public int? ExclusiveGroup { get; set; }
        public string PermissionSystem { get; set; }
        public bool IsGlobal { get; set; }
        public bool GalmevoAllowed { get; set; }
        public bool CustomerAllowed { get; set; }
        public bool ServiceUserAllowed { get; set; }
        public bool SiteAllowed { get; set; }
        public bool SiteGroupAllowed { get; set; }
        public bool CanAssign { get; set; }
    }
}
