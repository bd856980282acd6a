// Stand-in: the seed kind of a seed file record of the maker's BLIS web service (its SOAP enumeration).
namespace QuateLio.BlueBlisWebService
{
    public enum BlisSeedFileSeedType
    {
        SeedInVelocity,
        SeedInG,
        SeedInDisplacement,
        AirBlast,
    }
}
