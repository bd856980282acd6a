/*
 * Air product request with Type fixed to Air, plus an IsDevice flag excluded from the customer API
 * document.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post
{
    public class AirPost : ProductPost
    {
        public override ProductType Type => ProductType.Air;

        [ExcludeFromApiDocument("customer")]
        public bool IsDevice { get; set; }
    }
}
