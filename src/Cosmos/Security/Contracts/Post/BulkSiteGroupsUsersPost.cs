/*
 * Nests bulk role changes three levels deep: a list of site groups, each with its users, each user
 * with role codes to add and remove. Unlike the site variants, it has no license arrays.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class BulkSiteGroupsUsersPost
	{
		public List<BulkSiteGroupsUsersSiteGroupItemPost> SiteGroups { get; set; }
	}
	public class BulkSiteGroupsUsersSiteGroupItemPost
	{
		public Guid SiteGroupId { get; set; }
		public List<BulkSiteGroupsUsersUserItemPost> Users { get; set; }
	}
	public class BulkSiteGroupsUsersUserItemPost
	{
		public string Username { get; set; }
		public string[] RoleCodesToAdd { get; set; }
		public string[] RoleCodesToRemove { get; set; }
	}
}
