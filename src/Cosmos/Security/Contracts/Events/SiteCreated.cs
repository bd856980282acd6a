/*
 * Site event with SiteSaved's full payload and no members of its own.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteCreated: SiteSaved
    {
    }
}
