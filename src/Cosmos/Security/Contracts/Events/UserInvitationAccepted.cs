/*
 * Stand-alone event that does not derive from UserSaved. It carries the invitation and reference
 * ids, the inviter code and the acceptance time.
 */
namespace Cosmos.Security.Contracts.Events
{
    using System;

    public class UserInvitationAccepted 
    {
        public Guid UserInvitationId { get; set; }

        public Guid ReferenceId { get; set; }

        public string UserInviterCode { get; set; }

        public DateTime DateAccepted { get; set; }
    }
}
