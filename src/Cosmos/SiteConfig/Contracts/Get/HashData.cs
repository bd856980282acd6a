/*
 * Pairs a salt string with a hash string for one entry.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
	public class HashData
	{
		public string Salt { get; set; }

		public string Hash { get; set; }
	}
}
