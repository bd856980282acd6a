/*
 * Names a license and one installation by its computer hash, computer name and local username.
 */
using System;

namespace Cosmos.Security.Contracts.Post
{
	public class DesktopInstallationLicenseRequest
	{
		public Guid LicenseId { get; set; }
		public string ComputerHash { get; set; }
		public string ComputerName { get; set; }
		public string LocalUsername { get; set; }
	}
}
