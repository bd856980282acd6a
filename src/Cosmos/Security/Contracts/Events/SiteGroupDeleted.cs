/*
 * Same payload as SiteGroupSaved; the type alone marks this event.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupDeleted : SiteGroupSaved
    {
    }
}
