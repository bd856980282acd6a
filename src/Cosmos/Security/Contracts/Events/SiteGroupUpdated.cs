/*
 * SiteGroupSaved payload unchanged; the event type is the only distinction.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupUpdated : SiteGroupSaved
    {
    }
}
