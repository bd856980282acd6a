/*
 * Carries the list of site Guids to look up active cloud application codes for.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class ActiveCloudApplicationCodesPost
	{
		public List<Guid> SiteIds { get; set; }
	}
}
