/*
 * Wraps a single ResourceRole value.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class SiteRole
    {
        public ResourceRole Role { get; set; }
    }
}
