/*
 * Carries only an IdpConfig; unlike DomainPost, it has no name.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class DomainPut
	{
		public IdpConfig IdpConfig { get; set; }
	}
}
