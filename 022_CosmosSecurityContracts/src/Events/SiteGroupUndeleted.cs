/*
 * Site-group-undeleted event that adds no members to SiteGroupSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupUndeleted : SiteGroupSaved { }
}
