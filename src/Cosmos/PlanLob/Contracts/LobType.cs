/*
 * Lob kinds. SurfaceTieUp is 0, and Unknown is -1.
 */
namespace Cosmos.PlanLob.Contracts
{
    public enum LobType
    {
        Unknown = -1,

        SurfaceTieUp = 0
    }
}
