/*
 * Carries an invitation's reference id, the invited username, the creator's username and the days
 * until expiry.
 */
using System;

namespace Cosmos.Security.Contracts.Post
{
	public class UserInvitationPost
	{
		public Guid ReferenceId { get; set; }
		public string Username { get; set; }
		public string CreatedByUsername { get; set; }
		public int DaysToExpire { get; set; }
	}
}
