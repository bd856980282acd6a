/*
 * Has the same shape as SiteIdListPost, but the list is named Sites.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Post
{
	public class SiteListPost
	{
		public List<Guid> Sites { get; set; } = new List<Guid>();
	}
}
