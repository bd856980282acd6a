/*
 * Site-deleted event that adds no members to SiteSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteDeleted : SiteSaved { }
}
