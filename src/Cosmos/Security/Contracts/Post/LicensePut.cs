/*
 * Holds the same fields as LicensePost minus ApplicationId, for updating a license; Addons again
 * defaults to an empty list.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class LicensePut : ILicensePutPost
	{
		public int Seats { get; set; }
		public bool GalmevoOnly { get; set; }
		public CommercialStatus CommercialStatus { get; set; }
		public bool EnableAutoExtend { get; set; }
		public DateTime ExpiryDate { get; set; }
		public string ChangeReason { get; set; }
		public List<string> Addons { get; set; } = new List<string>();
	}
}
