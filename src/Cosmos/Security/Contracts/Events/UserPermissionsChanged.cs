/*
 * Identifies the affected user by Username only; no permission details are carried.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class UserPermissionsChanged
    {
        public string Username { get; set; }
    }
}
