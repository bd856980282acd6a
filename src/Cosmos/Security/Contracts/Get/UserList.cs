/*
 * The Users list starts empty, so callers can add to it without allocating.
 */
namespace Cosmos.Security.Contracts.Get
{
    using System.Collections.Generic;

    public class UserList
    {
        public List<UserListItem> Users { get; set; } = new List<UserListItem>();
    }
}
