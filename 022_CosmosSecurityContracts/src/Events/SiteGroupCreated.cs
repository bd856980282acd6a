/*
 * Site-group-created event that adds no members to SiteGroupSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupCreated : SiteGroupSaved { }
}
