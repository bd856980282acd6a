/*
 * Inherits all SiteSaved fields unchanged; the event type sets it apart.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteUpdated : SiteSaved
    {
    }
}
