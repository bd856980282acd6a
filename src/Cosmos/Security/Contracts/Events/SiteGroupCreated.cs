/*
 * Inherits SiteGroupSaved unchanged; only the type name distinguishes this event.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupCreated : SiteGroupSaved
    {
    }
}
