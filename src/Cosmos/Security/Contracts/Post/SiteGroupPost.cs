/*
 * Carries only the name for a site group.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class SiteGroupPost
	{
		public string Name { get; set; }
	}
}
