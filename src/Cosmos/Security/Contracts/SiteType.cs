/*
 * Site categories; Unknown is -1, so an unset zero value means OpenCut.
 */
namespace Cosmos.Security.Contracts
{
    public enum SiteType
    {
        Unknown = -1,
        OpenCut = 0,
        Underground = 1,
        SmallOpenCut = 2,
        Quarry = 3,
        Plant = 4,
        Infrastructure = 5
    }
}
