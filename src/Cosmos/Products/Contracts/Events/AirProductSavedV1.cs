/*
 * Adds a bool IsDevice to ProductSavedV1, tagged for "customer" just as Air.IsDevice is.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Events
{
    public class AirProductSavedV1 : ProductSavedV1
    {
        [ExcludeFromApiDocument("customer")]
        public bool IsDevice { get; set; }
    }
}
