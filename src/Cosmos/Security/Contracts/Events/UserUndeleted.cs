/*
 * Adds nothing to UserSaved; the type name alone distinguishes it.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class UserUndeleted : UserSaved
    {

    }
}
