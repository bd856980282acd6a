/*
 * Product with Type fixed to Air, plus an IsDevice flag tagged for "customer".
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Get
{
    public class Air : Product
    {
        public override ProductType Type => ProductType.Air;

        [ExcludeFromApiDocument("customer")]
        public bool IsDevice { get; set; }
    }
}
