/*
 * Carries the fields for creating an application: name, code, type, version bounds, licensing
 * flags, addons and a permission system code.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class ApplicationPost : IApplicationPutPost
	{
		public string Name { get; set; }
		public string Code { get; set; }
		public ApplicationType Type { get; set; }
		public string LatestVersion { get; set; }
		public string MinimumSupportedVersion { get; set; }
		/// <summary>
		/// IsLicensable defaults to true and Addons to an empty list unless they are set.
		/// </summary>
		public bool IsLicensable { get; set; } = true;
		public bool AllowAutoExtendLicense { get; set; }
		public List<string> Addons { get; set; } = new List<string>();
		public string PermissionSystemCode { get; set;}
	}
}
