/*
 * The only three roles that Extract accepts after the colon in a site claim.
 */
namespace Cosmos.Security.Contract
{
    public static class ResourceRoles
    {
        public const string read = nameof(read);
        public const string write = nameof(write);
        public const string admin = nameof(admin);
    }
}
