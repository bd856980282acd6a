/*
 * Request body for adding a site service user, giving its purpose and role.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class SiteServiceUserPost
    {
        public string Purpose { get; set; }
        public ResourceRole Role { get; set; }
    }
}
