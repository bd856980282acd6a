/*
 * Read model of a listed site invitation, including a deletion flag, the creator, and an
 * acceptance date that, unlike the creation date, is nullable.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserInvitation
    {
        public Guid Id { get; set; }
        public string Username { get; set; }
        public ResourceRole Role { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? DateAccepted { get; set; }
        public DateTime DateCreated { get; set; }
        public CreatedByUser CreatedByUser { get; set; }
    }
}
