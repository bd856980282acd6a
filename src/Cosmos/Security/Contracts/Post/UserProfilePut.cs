/*
 * Holds a subset of UserPost: names, preferred language and IANA time zone only.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class UserProfilePut
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string PreferredLanguage { get; set; }
		public string IanaTimeZone { get; set; }
	}
}
