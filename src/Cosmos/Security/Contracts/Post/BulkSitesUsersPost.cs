/*
 * Has the same per-user shape as BulkSiteUserItemPost, role codes and license ids to add and
 * remove, but nests it under a list of sites, each naming its SiteId.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class BulkSitesUsersPost
	{
		public List<BulkSitesUsersSiteItemPost> Sites { get; set; }
	}
	public class BulkSitesUsersSiteItemPost
	{
		public Guid SiteId { get; set; }
		public List<BulkSitesUsersUserItemPost> Users { get; set; }
	}
	public class BulkSitesUsersUserItemPost
	{
		public string Username { get; set; }
		public string[] RoleCodesToAdd { get; set; }
		public string[] RoleCodesToRemove { get; set; }
		public Guid[] LicenseIdsToAdd { get; set; }
		public Guid[] LicenseIdsToRemove { get; set; }
	}
}
