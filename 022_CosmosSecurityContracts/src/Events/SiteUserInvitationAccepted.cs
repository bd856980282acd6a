/*
 * Records an accepted invitation to a site: the site, the invitee's username, the granted role and
 * who created the invitation. It also holds optional details that are present only for an invitee
 * who needs a new account.
 */
using System;
using Cosmos.Security.Contracts.Get;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cosmos.Security.Contracts.Events
{
    public class SiteUserInvitationAccepted
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// This is computed and not stored. It is true exactly when NewUserDetails is set, so a
        /// sender marks a new user by filling that object. Newtonsoft writes this get-only property
        /// but ignores it when reading.
        /// </summary>
        public bool IsNewUser => NewUserDetails != null;
        public SiteUserInvitationNewUserDetails NewUserDetails { get; set; }

        /// <summary>
        /// The role is written by name through StringEnumConverter.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ResourceRole Role { get; set; }
        public DateTime? DateAccepted { get; set; }
        public string CreatedByUsername { get; set; }
        public DateTime DateCreated { get; set; }
    }
    
    /// <summary>
    /// Name and organization for an invitee without an account; whether this object is present is
    /// all that decides IsNewUser.
    /// </summary>
    public class SiteUserInvitationNewUserDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Organization { get; set; }
    }
}
