/*
 * A ProductSavedV1 subtype that adds no members; only its runtime type sets it apart.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Events
{
    public class AccessoryProductSavedV1 : ProductSavedV1
    {
    }
}
