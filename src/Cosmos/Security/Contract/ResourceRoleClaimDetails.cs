/*
 * Parses a site claim's value back into a resource id and a resource role. It rejects other claim
 * types, values without exactly one colon, a first part that is not a Guid, and roles other than
 * read, write and admin.
 */
using System;

namespace Cosmos.Security.Contract
{
    public class ResourceRoleClaimDetails
    {
        private readonly Guid resourceId;
        private readonly string resourceRole;

        public ResourceRoleClaimDetails(Guid resourceId, string resourceRole)
        {
            this.resourceId = resourceId;
            this.resourceRole = resourceRole;
        }

        public static ResourceRoleClaimDetails Extract(Claim claim)
        {
            // The != comparison is ordinal and case-sensitive, unlike Claim.Equals, so a type of
            // "Site" is rejected here.
            if (claim.Type != ClaimTypes.site)
            {
                throw new InvalidOperationException("Claim with type '" + claim.Type + "' is not a resource role claim");
            }

            var parts = claim.Value.Split(':');
            if (parts.Length != 2)
            {
                throw new ArgumentException("Claim.Value 'bad-format' is not in the correct resource role format", nameof(claim));
            }

            // An all-sites value such as "all:read" passes the split check but fails here with a
            // FormatException.
            var resourceId = Guid.Parse(parts[0]);
            var resourceRole = parts[1];
            if (resourceRole != ResourceRoles.read && resourceRole != ResourceRoles.write && resourceRole != ResourceRoles.admin)
            {
                throw new ArgumentException("Claim.Value - Invalid claim '" + claim.Type + "' role found. Valid values are read/write/admin.");
            }

            return new ResourceRoleClaimDetails(resourceId, resourceRole);
        }

        public Guid ResourceId
        {
            get { return resourceId; }
        }

        public string ResourceRole
        {
            get { return resourceRole; }
        }
    }
}
