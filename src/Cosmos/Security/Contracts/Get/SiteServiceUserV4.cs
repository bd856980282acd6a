/*
 * Service user record whose roles are a string array rather than one ResourceRole, with a
 * CanModify flag added.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteServiceUserV4
    {
        public string Username { get; set; }
        public string Purpose { get; set; }
        public string CreatedBy { get; set; }
        public string[] Roles { get; set; }
        public DateTime? LastLogin { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime LastModified { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsClient { get; set; }
        public bool CanModify { get; set; }
        /// <summary>
        /// ClientSecrets has no initializer, so a new instance holds null here, as Roles does.
        /// </summary>
        public List<ClientSecret> ClientSecrets { get; set; }
    }
}
