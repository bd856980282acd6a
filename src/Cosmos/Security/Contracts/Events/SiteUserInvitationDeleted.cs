/*
 * Event payload for a deleted site invitation; its fields match the creation event one for one, so
 * both carry the same invitation snapshot.
 */
using System;

namespace Cosmos.Security.Contracts.Events
{
    public class SiteUserInvitationDeleted
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string Username { get; set; }
        public ResourceRole Role { get; set; }
        public string Token { get; set; }
        public string CreatedByUsername { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
