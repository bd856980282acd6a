/*
 * Roles has no initializer, so a new instance holds null.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class RoleV4Array
    {
        public RoleV4[] Roles { get; set; }
    }
}
