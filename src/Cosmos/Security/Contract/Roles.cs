/*
 * Role name constants. Through nameof, each value equals its own name, so read_all_sites holds the
 * text "read_all_sites".
 */
namespace Cosmos.Security.Contract
{
    public static class Roles
    {
        public const string operations = nameof(operations);
        public const string support = nameof(support);
        public const string read_all_sites = nameof(read_all_sites);
        public const string tadpole_sync = nameof(tadpole_sync);
        public const string cosmos_service = nameof(cosmos_service);
    }
}
