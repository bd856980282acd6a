/*
 * Site-created event that adds no members to SiteSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteCreated : SiteSaved { }
}
