/*
 * Surface tie-up kinds, where Unknown is -1 and Ebs is 0.
 */
namespace Cosmos.PlanLob.Contracts
{
    public enum SurfaceTieUpType
    {
        Unknown = -1,

        Ebs = 0,
        NonElectric = 1,
        DetonatingCord = 2
    }
}
