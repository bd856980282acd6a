/*
 * Holds the same fields as ApplicationPost minus Type, for updating an application; IsLicensable
 * again defaults to true and Addons to an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class ApplicationPut : IApplicationPutPost
	{
		public string Name { get; set; }
		public string Code { get; set; }
		public string LatestVersion { get; set; }
		public string MinimumSupportedVersion { get; set; }
		public bool IsLicensable { get; set; } = true;
		public bool AllowAutoExtendLicense { get; set; }
		public List<string> Addons { get; set; } = new List<string>();
		public string PermissionSystemCode { get; set; }
	}
}
