/*
 * Carries a username with role codes and license Guids; both lists default to empty, not null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
    public class SiteUserInvitationV4Post
    {
        public string Username { get; set; }
        public List<string> Roles { get; set; } = new List<string>();
        public List<Guid> Licenses { get; set; } = new List<Guid>();
    }
}
