/*
 * Carries a purpose and an IsClient flag for a site service user.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class SiteServiceUserV4Post
    {
        public string Purpose { get; set; }
        public bool IsClient { get; set; }
    }
}
