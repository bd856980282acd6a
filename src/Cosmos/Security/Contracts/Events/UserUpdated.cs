/*
 * Same payload as UserSaved; only the event type differs.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class UserUpdated : UserSaved
    {

    }
}
