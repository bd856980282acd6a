/*
 * User-undeleted event that adds no members to UserSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class UserUndeleted : UserSaved { }
}
