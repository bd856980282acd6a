/*
 * Site-group-deleted event that adds no members to SiteGroupSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupDeleted : SiteGroupSaved { }
}
