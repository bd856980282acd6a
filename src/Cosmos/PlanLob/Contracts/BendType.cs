/*
 * Direction of a tie's bend, where Unknown is -1, below Off.
 */
namespace Cosmos.PlanLob.Contracts
{
    public enum BendType
    {
        Unknown = -1,

        Off = 0,
        Clockwise = 1,
        AntiClockwise = 2
    }
}
