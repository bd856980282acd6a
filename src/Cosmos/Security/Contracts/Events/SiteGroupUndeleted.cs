/*
 * Adds no members to SiteGroupSaved; only the type name differs.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteGroupUndeleted : SiteGroupSaved
    {

    }
}
