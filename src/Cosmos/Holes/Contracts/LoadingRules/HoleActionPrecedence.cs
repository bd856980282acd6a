/*
 * Kinds of hole action, numbered 0 to 3, with -1 for unknown.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
	public enum HoleActionPrecedence
	{
		Unknown = -1,
		FirstGeneral = 0,
		InsertBackfill = 1,
		ChangeDesign = 2,
		ChangeInitiatorDesign = 3,
	}
}
