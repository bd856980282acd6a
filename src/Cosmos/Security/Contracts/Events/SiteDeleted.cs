/*
 * Identical payload to SiteSaved; the event type is the only difference.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteDeleted: SiteSaved
    {
    }
}
