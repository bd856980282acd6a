/*
 * Comparisons a rule can apply, including a regular expression match.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
	public enum RelationalOperator
	{
		Unknown = 0,
		LessThanOrEqualTo = 1,
		EqualTo = 2,
		GreaterThan = 3,
		RegEx = 4
	}
}
