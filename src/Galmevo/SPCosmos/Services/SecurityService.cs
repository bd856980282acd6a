using System;
using System.Linq;
using System.Threading.Tasks;

namespace Galmevo.SPCosmos.Services
{
	/// <summary>
	/// What the signed-in user's licence allows on a site.
	/// </summary>
	public class SecurityService
	{
		public enum SiteLicenseType
		{
			Unknown,
			BlastControl,
			BlastManagement
		}

		/// <summary>
		/// A site holding the "control" product is a Blast Control site; one holding only
		/// "blast_management" is a Blast Management site; any other is unknown.
		/// </summary>
		public static async Task<SiteLicenseType> GetSiteLicenseType(Guid siteId)
		{
			var controlSites = await SiteService.GetSiteList(null, new[] { "control" });
			if (controlSites?.Sites?.Any(s => s.Id == siteId) == true)
				return SiteLicenseType.BlastControl;
			var managementSites = await SiteService.GetSiteList(null, new[] { "blast_management" });
			if (managementSites?.Sites?.Any(s => s.Id == siteId) == true)
				return SiteLicenseType.BlastManagement;
			return SiteLicenseType.Unknown;
		}
	}
}
