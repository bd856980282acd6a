/*
 * One row of a bulk product's density table: a deck height with its density and minimum diameter.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post
{
    [ExcludeFromApiDocument("customer")]
    public class CalculatedDensityTableRowPost
    {
        public decimal DeckHeight { get; set; }
        public decimal Density { get; set; }
        public decimal MinimumDiameter { get; set; }
    }
}
