/*
 * One row of a density table; the whole class, not only Bulk's property, carries the "customer"
 * tag.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Get
{
    [ExcludeFromApiDocument("customer")]
    public class CalculatedDensityTableRow
    {
        public decimal DeckHeight { get; set; }

        public decimal Density { get; set; }

        public decimal MinimumDiameter { get; set; }
    }
}
