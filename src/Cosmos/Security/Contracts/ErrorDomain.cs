/*
 * Holds the Security error domain name, whose value nameof makes "Security".
 */
namespace Cosmos.Security.Contracts
{
	public class ErrorDomain
	{
		public const string Security = nameof(Security);
	}
}
