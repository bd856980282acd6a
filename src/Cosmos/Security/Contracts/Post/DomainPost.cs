/*
 * Carries a domain name together with its IdpConfig settings.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class DomainPost
	{
		public string Name { get; set; }
		public IdpConfig IdpConfig { get; set; }
	}
}
