/*
 * Carries a user's names, phone, organization, job role, preferred language and IANA time zone
 * name.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class UserPost
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Phone { get; set; }
		public string Organization { get; set; }
		public string JobRole { get; set; }
		public string PreferredLanguage { get; set; }
		public string IanaTimeZone { get; set; }
	}
}
