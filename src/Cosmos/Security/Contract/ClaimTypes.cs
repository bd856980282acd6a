/*
 * Claim type names. Through nameof, each value is its own identifier, such as "site".
 */
namespace Cosmos.Security.Contract
{
    public static class ClaimTypes
    {
        public const string role = nameof(role);
        public const string application = nameof(application);
        public const string site = nameof(site);
    }
}
