/*
 * Holds the same owner, purpose and organization as CreateServiceUserPost, plus an array of
 * scopes.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class CreateServiceUserClientPost
    {
        public string Owner { get; set; }
        public string Purpose { get; set; }
        public string Organization { get; set; }
        public string[] Scopes { get; set; }
    }
}
