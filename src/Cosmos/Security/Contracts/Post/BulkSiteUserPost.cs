/*
 * Holds a list of users, each with role codes and license Guids to add and remove, for one bulk
 * site-user change.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class BulkSiteUserPost
	{
		public List<BulkSiteUserItemPost> Users { get; set; }
	}

	public class BulkSiteUserItemPost
	{
		public string Username { get; set; }
		public string[] RoleCodesToAdd { get; set; }
		public string[] RoleCodesToRemove { get; set; }
		public Guid[] LicenseIdsToAdd { get; set; }
		public Guid[] LicenseIdsToRemove { get; set; }
	}
}
