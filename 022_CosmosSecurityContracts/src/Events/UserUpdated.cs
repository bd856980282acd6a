/*
 * User-updated event that adds no members to UserSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class UserUpdated : UserSaved { }
}
