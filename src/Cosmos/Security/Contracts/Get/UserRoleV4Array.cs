/*
 * Roles has no initializer, so it is null until assigned.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class UserRoleV4Array
    {
        public string[] Roles { get; set; }
    }
}
