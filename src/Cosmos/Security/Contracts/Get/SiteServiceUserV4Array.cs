/*
 * Wraps SiteServiceUserV4 entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
	public class SiteServiceUserV4Array
	{
		public List<SiteServiceUserV4> ServiceUsers { get; set; } = new List<SiteServiceUserV4>();
	}
}
