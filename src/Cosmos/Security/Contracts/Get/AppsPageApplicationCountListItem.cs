/*
 * Pairs one application code with an integer count.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class AppsPageApplicationCountListItem
    {
        public string Code { get; set; }
        public int Count { get; set; }
    }
}
