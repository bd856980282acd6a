/*
 * Carries a device's type, name, computer name and application version, plus the NonBillable and
 * UseClient flags, for registration.
 */
using System;

namespace Cosmos.Security.Contracts.Post
{
	public class DeviceRegistrationPost
	{
		public DeviceType Type { get; set; }
		public string Name { get; set; }
		public string ComputerName { get; set; }
		public bool NonBillable { get; set; }
		public string ApplicationVersion { get; set; }
		public bool UseClient { get; set; }
	}
}
