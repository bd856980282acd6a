/*
 * Carries UserSaved's payload unchanged; only the type marks this event.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class UserDeleted : UserSaved
    {
    }
}
