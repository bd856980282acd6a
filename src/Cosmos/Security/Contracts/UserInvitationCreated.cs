/*
 * Returns a created invitation's Guid id and its accept URL.
 */
using System;

namespace Cosmos.Security.Contracts
{
	public class UserInvitationCreated
	{
		public Guid Id { get; set; }
		public string AcceptUrl { get; set; }
	}
}
