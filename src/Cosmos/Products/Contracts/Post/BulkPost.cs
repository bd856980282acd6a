/*
 * Bulk product request: a required density with its mode, optional calculated-density results, an
 * IsCed flag and relative bulk and weight strengths. Water-state suitability, Cpex, Idex and a
 * density table are excluded from the customer API document. Unlike most post types it carries no
 * variants.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post
{
    public class BulkPost : ProductPost
    {
        public override ProductType Type => ProductType.Bulk;

        [Required]
        public decimal Density { get; set; }

        public DensityMode DensityMode { get; set; }

        public CalculatedDensityPost CalculatedDensity { get; set; }

        public bool IsCed { get; set; }

        public int RelativeBulkStrength { get; set; }

        public int RelativeWeightStrength { get; set; }

        [ExcludeFromApiDocument("customer")]
        public SuitableForWaterState SuitableForWaterState { get; set; }

        [ExcludeFromApiDocument("customer")]
        public CpexPost Cpex { get; set; }

        [ExcludeFromApiDocument("customer")]
        public IdexPost Idex { get; set; }

        /// <summary>
        /// Starts as an empty list, so it stays non-null when the JSON omits it.
        /// </summary>
        [ExcludeFromApiDocument("customer")]
        public List<CalculatedDensityTableRowPost> CalculatedDensityTable { get; set; } =
            new List<CalculatedDensityTableRowPost>();
    }
}
