/*
 * Carries the name and email of an integration contact as strings.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class IntegrationContactPost
	{
		public string Name { get; set; }
		public string Email { get; set; }
	}
}
