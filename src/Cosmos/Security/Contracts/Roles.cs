/*
 * String names of global roles, each valued as its own name. They overlap the Role enum but do not
 * match it exactly: tadpole_sync and provision_tadpole exist only here. Resource.cs imports this
 * class with "using static", so these constants can be used there without the class name.
 */
using Cosmos.Security.Contracts.Get;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Cosmos.Security.Contracts
{
    public static class Roles
    {
        public const string operations = "operations";
        public const string support = "support";
        public const string read_all_sites = "read_all_sites";
        public const string tadpole_sync = "tadpole_sync";
        public const string cosmos_service = "cosmos_service";
        public const string symbiote_sync = "symbiote_sync";
        public const string provision_tadpole = "provision_tadpole";
        public const string provision_symbiote = "provision_symbiote";
        public const string fragtrack_admin = "fragtrack_admin";
        public const string phoenix_beta = "phoenix_beta";
        public const string license_admin = "license_admin";
        public const string notification_admin = "notification_admin";

    }
}
