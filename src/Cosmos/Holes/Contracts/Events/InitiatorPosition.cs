/*
 * Lists where an initiator sits in a hole, with fixed numeric codes from 0 to 7.
 */
namespace Cosmos.Holes.Contracts.Events
{
    public enum InitiatorPosition
    {
        Unknown = 0,

        Top = 1,

        Middle = 2,

        Bottom = 3,

        Grade = 4,

        PercentageDepth = 5,

        Depth = 6,

        PercentAuto = 7
    }
}
