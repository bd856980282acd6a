/*
 * Carries only the username whose permissions changed; the message holds no permission data.
 */
namespace Cosmos.Security.Contracts.Events {
  public class UserPermissionsChanged {
    public string Username { get; set; }
  }
}
