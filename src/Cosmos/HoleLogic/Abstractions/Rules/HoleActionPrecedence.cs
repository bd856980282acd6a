/*
 * Named integer ranks for hole actions, from Unknown (-1) to ChangeInitiatorDesign (3).
 */
namespace Cosmos.HoleLogic.Abstractions.Rules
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
