/*
 * Carries a single NonBillable flag to set on its own.
 */
namespace Cosmos.Security.Contracts.Post
{
	public class NonBillablePost
	{
		public bool NonBillable { get; set; }
	}
}
