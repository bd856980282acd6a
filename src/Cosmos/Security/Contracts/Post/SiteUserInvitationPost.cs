/*
 * Request body for inviting a user to a site by username with a role.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class SiteUserInvitationPost
    {
        public string Username { get; set; }
        public ResourceRole Role { get; set; }
    }
}
