/*
 * Read model wrapping site invitations in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserInvitationArray
    {
        public List<SiteUserInvitation> Invitations { get; set; } = new List<SiteUserInvitation>();
    }
}
