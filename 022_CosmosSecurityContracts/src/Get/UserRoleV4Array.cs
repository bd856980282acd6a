/*
 * Roles has no initializer, unlike the list wrappers, so it is null until it is set.
 */
namespace Cosmos.Security.Contracts.Get {
  public class UserRoleV4Array {
    public string[] Roles { get; set; }
  }
}
