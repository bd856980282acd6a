/*
 * Carries a new license expiry date and a change reason.
 */
using System;

namespace Cosmos.Security.Contracts.Post
{
	public class ExtendLicensePut
	{
		public DateTime ExpiryDate { get; set; }
		public string ChangeReason { get; set; }
	}
}
