/*
 * Carries owner, purpose and organization strings for a new service user.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class CreateServiceUserPost
    {
        public string Owner { get; set; }
        public string Purpose { get; set; }
        public string Organization { get; set; }
    }
}
