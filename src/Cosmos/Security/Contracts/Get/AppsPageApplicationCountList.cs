/*
 * Array of per-code counts, set to a zero-length array on a new instance rather than null.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class AppsPageApplicationCountList
    {
        public AppsPageApplicationCountListItem[] Applications { get; set; } = new AppsPageApplicationCountListItem[0];
    }
}
