/*
 * Invitation for a username with role strings, UserLicense entries, the creator's name and
 * timestamps; AssignedLicenses starts empty but Roles starts null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserInvitationV4
    {
        public Guid Id { get; set; }
        public string Username { get; set; }
        public List<string> Roles { get; set; }
        public List<UserLicense> AssignedLicenses { get; set; } = new List<UserLicense>();
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Nullable, unlike DateCreated, so an instance may have no acceptance date.
        /// </summary>
        public DateTime? DateAccepted { get; set; }
        public DateTime DateCreated { get; set; }
        public string CreatedByUsername { get; set; }
    }
}
