/*
 * Acceptance of a user invitation, with the invitation id, a reference id, an inviter code and a
 * non-nullable acceptance time.
 */
using System;

namespace Cosmos.Security.Contracts.Events
{
    public class UserInvitationAccepted
    {
        public Guid UserInvitationId { get; set; }
        public Guid ReferenceId { get; set; }
        public string UserInviterCode { get; set; }
        public DateTime DateAccepted { get; set; }
    }
}
