/*
 * SiteSaved payload with no additions; only the type name differs.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class SiteUndeleted : SiteSaved
    {
    }
}
