/*
 * Carries a single ResourceRole value, which is the class's only field.
 */
namespace Cosmos.Security.Contracts.Post
{
    public class InviteUserPost
    {
        public ResourceRole Role { get; set; }
    }
}
