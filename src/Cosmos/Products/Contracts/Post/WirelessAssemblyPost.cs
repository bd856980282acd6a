/*
 * Wireless assembly request; its EBSType, unlike the detonator and booster ones, is not nullable.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post
{
    public class WirelessAssemblyPost : ProductPost
    {
        public override ProductType Type => ProductType.WirelessAssembly;

        [ExcludeFromApiDocument("customer")]
        public EBSType EBSType { get; set; }
    }
}
