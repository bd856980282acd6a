/*
 * Event payload describing an accepted site invitation, carrying the site, the username, the role
 * and the creator, plus optional profile details for a newly created user.
 */
using System;

namespace Cosmos.Security.Contracts.Events
{
    public class SiteUserInvitationAccepted
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// Computed rather than stored: true exactly when NewUserDetails is set, so filling in
        /// those details is what marks the acceptance as a new user.
        /// </summary>
        public bool IsNewUser => NewUserDetails != null;
        public SiteUserInvitationNewUserDetails NewUserDetails { get; set; }
        public ResourceRole Role { get; set; }
        public DateTime? DateAccepted { get; set; }
        public string CreatedByUsername { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class SiteUserInvitationNewUserDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Organization { get; set; }
    }
}
