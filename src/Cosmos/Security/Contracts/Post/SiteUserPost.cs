/*
 * Request body for a site user that carries only the role to assign.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class SiteUserPost
    {
        public ResourceRole Role { get; set; }
    }
}
