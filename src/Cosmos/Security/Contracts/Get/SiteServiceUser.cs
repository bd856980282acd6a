/*
 * Service user record with a single ResourceRole, login and change times, IsClient, and a
 * ClientSecret list that starts null; SiteServiceUserV4 swaps the role for a string array.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{

    public class SiteServiceUser
    {
        public string Username { get; set; }
        public string Purpose { get; set; }
        public string CreatedBy { get; set; }
        public ResourceRole Role { get; set; }
        public DateTime? LastLogin { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime LastModified { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsClient { get; set; }
        public List<ClientSecret> ClientSecrets { get; set; }
    }
}
