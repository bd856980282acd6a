/*
 * Carries site Guids as an array rather than a list.
 */
using System;

namespace Cosmos.Security.Contracts
{
	public class SiteIdArray
	{
		public Guid[] SiteIds { get; set; }
	}
}
