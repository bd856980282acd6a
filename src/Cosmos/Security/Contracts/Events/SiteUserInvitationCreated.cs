/*
 * Event payload for a newly created site invitation, carrying the invited username, the role, the
 * invitation token and who created it and when.
 */
using System;

namespace Cosmos.Security.Contracts.Events
{
    public class SiteUserInvitationCreated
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
