/*
 * ResourceRole is written by name, and ResourceRoles repeats those names as string constants. The
 * enum and the strings agree only while the member names match.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Cosmos.Security.Contracts.Get;
using static Cosmos.Security.Contracts.Roles;

namespace Cosmos.Security.Contracts
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ResourceRole
    {
        unknown = -1,
        /// <summary>
        /// The values rise with access, so the comparison read &lt; write &lt; admin holds
        /// numerically.
        /// </summary>
        read = 0,
        write = 1,
        admin = 2
    }

    public static class ResourceRoles {
        public const string read = "read";
        public const string write = "write";
        public const string admin = "admin";
    }
}
