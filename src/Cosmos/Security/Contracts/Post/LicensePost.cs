/*
 * Carries a new license's application id, seat count, flags, commercial status, expiry date,
 * change reason and addons; Addons defaults to an empty list.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class LicensePost : ILicensePutPost
	{
		public Guid ApplicationId { get; set; }
		public int Seats { get; set; }
		public bool GalmevoOnly { get; set; }
		public CommercialStatus CommercialStatus { get; set; }
		public bool EnableAutoExtend { get; set; }
		public DateTime ExpiryDate { get; set; }
		public string ChangeReason { get; set; }
		public List<string> Addons { get; set; } = new List<string>();
	}
}
