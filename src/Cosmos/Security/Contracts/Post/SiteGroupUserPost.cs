
/*
 * Carries the ResourceRole for a user in a site group.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class SiteGroupUserPost
	{
		public ResourceRole Role { get; set; }
	}
}
