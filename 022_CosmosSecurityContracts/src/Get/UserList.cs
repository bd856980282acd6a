/*
 * Wraps a list of user entries; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class UserList
    {
        public List<UserListItem> Users { get; set; } = new List<UserListItem>();
    }
}
