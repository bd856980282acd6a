// ReSharper disable CheckNamespace

namespace Cosmos.Security.Contracts
{
    /// <summary>
    /// Values climb read 0, write 1, admin 2; an unset value means read.
    /// </summary>
    public enum ResourceRole
    {
        unknown = -1,
        read = 0,
        write = 1,
        admin = 2
    }

    /// <summary>
    /// Each string equals the ToString() output of its matching enum member.
    /// </summary>
    public static class ResourceRoles
    {
        public const string read = "read";
        public const string write = "write";
        public const string admin = "admin";
    }
}
