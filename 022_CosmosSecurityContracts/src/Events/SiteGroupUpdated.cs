/*
 * Site-group-updated event that adds no members to SiteGroupSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupUpdated : SiteGroupSaved { }
}
