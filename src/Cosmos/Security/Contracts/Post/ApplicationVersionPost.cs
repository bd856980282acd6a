/*
 * Carries one application version string in a request body.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class ApplicationVersionPost
	{
		public string ApplicationVersion { get; set; }
	}
}
