/*
 * Unknown is -1 and OpenCut is 0. Later members count up, so Infrastructure is 5.
 */
namespace Cosmos.ExternalApi.Contracts
{
    public enum SiteType
    {
        Unknown = -1,
        OpenCut = 0,
        Underground,
        SmallOpenCut,
        Quarry,
        Plant,
        Infrastructure
    }
}
