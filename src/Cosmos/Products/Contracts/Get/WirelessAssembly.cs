/*
 * Wireless assembly product whose EBSType is non-nullable and defaults to WebGen100, unlike the
 * nullable EBSType on Booster and Detonator.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Get
{
    public class WirelessAssembly : Product
    {
        public override ProductType Type => ProductType.WirelessAssembly;

        [ExcludeFromApiDocument("customer")]
        public EBSType EBSType { get; set; } = EBSType.WebGen100;
    }
}
