namespace Cosmos.Security.Contracts.Get
{
    using System;
    using System.Collections.Generic;

    public class User
    {
        /// <summary>
        /// User record as returned by a get call; the three obsolete lists below are still
        /// populated with empty lists by default.
        /// </summary>
        public string Username { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        public string Organization { get; set; }

        public string JobRole { get; set; }

        public AccountType AccountType { get; set; }

        /// <summary>
        /// Gets the users preferred language.
        /// </summary>
        public string PreferredLanguage { get; set; }

        /// <summary>
        /// Gets the users Iana time zone name.
        /// </summary>
        public string IanaTimeZone { get; set; }

        /// <summary>
        /// Gets the users WindowsTimeZone.
        /// </summary>
        public string WindowsTimeZone { get; set; }

        /// <summary>
        /// Obsolete but still present, so older consumers keep deserialising; it defaults to an
        /// empty list, never null.
        /// </summary>
        [Obsolete]
        public List<Role> Roles { get; set; } = new List<Role>();

        [Obsolete]
        public List<UserSiteGroup> SiteGroups { get; set; } = new List<UserSiteGroup>();

        [Obsolete]
        public List<UserSite> Sites { get; set; } = new List<UserSite>();

        /// <summary>
        /// A deleted user is still returned with IsDeleted set, so callers must check this flag
        /// themselves.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the date the user first acknowledged the terms and conditions (TOC). If the value is null, the
        /// user must complete the acknowledgment (which is a once off) in order to access the application.
        /// </summary>
        public DateTime? UserAcknowledgmentAcceptedDate { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }
    }
}
