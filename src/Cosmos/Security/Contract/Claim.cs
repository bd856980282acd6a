/*
 * Builds an immutable claim from a type and a value, with factory methods for role claims and for
 * site claims, whose value is a resource id or "all" joined to a resource role by a colon.
 * Equality ignores letter case in both parts, and the hash lowercases both strings to match.
 */
using System;
using Cosmos.Common;
using Newtonsoft.Json;

namespace Cosmos.Security.Contract
{
    public class Claim
    {
        private Claim()
        {
        }

        [JsonConstructor]
        public Claim(string type, string value)
        {
            Ensure.NotNullOrWhiteSpace(type, "type");
            Ensure.NotNull(value, "value");

            Type = type;
            Value = value;
        }

        public static Claim RoleClaim(string role)
        {
            return new Claim(ClaimTypes.role, role);
        }

        public static Claim SiteClaim(Guid id, string resourceRole)
        {
            // The Guid is written in its default text form, so an id and "read" give
            // "<guid>:read", which ResourceRoleClaimDetails.Extract splits apart again.
            return new Claim(ClaimTypes.site, $"{id}:{resourceRole}");
        }

        public static Claim AllSitesClaim(string resourceRole)
        {
            return new Claim(ClaimTypes.site, "all:" + resourceRole);
        }

        public string Type { get; }
        public string Value { get; }

        public override string ToString()
        {
            return Type + ", " + Value;
        }

        /// <summary>
        /// Compares type and value ordinally, ignoring case. The public Equals checks the exact
        /// runtime type first, so a subclass instance never equals a plain Claim.
        /// </summary>
        protected bool Equals(Claim other)
        {
            return String.Equals(Type, other.Type, StringComparison.OrdinalIgnoreCase) && String.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Claim) obj);
        }

        public override int GetHashCode()
        {
            return (Type.ToLower().GetHashCode()*397) ^ Value.ToLower().GetHashCode();
        }
    }
}
