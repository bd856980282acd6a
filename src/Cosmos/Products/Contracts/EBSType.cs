/*
 * EBS system kinds, with Unknown at -1 and Other at 0, marked ExcludeFromApiDocument for the
 * Customer audience.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts
{
    [ExcludeFromApiDocument(Audience.Customer)]
    public enum EBSType
    {
        Unknown = -1,
        Other = 0,
        Ikon = 1,
        Unitronic = 2,
        eDev = 3,
        WebGen100 = 4,
        WebGen200 = 5,
        DragonDet = 6
    }
}
