/*
 * User-created event whose SendWelcomeEmail defaults to true, also when a payload omits it.
 */
namespace Cosmos.Security.Contracts.Events {
  public class UserCreated : UserSaved {
    public bool SendWelcomeEmail { get; set; } = true;
  }
}
