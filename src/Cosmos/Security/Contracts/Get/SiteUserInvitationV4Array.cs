/*
 * Wraps SiteUserInvitationV4 entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteUserInvitationV4Array
    {
        public List<SiteUserInvitationV4> Invitations { get; set; } = new List<SiteUserInvitationV4>();
    }
}
