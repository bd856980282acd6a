/*
 * Full bulk product with density data, strength ratings and two tables of entries. Unlike
 * BulkProductSavedV1, both strengths default to 0, and the water state, Cpex, Idex and
 * density-table members carry the "customer" tag.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Get
{
    public class Bulk : Product
    {
        public override ProductType Type => ProductType.Bulk;
        public decimal Density { get; set; }
        public DensityMode DensityMode { get; set; }
        public CalculatedDensity CalculatedDensity { get; set; }
        public bool IsCed { get; set; }
        public int RelativeBulkStrength { get; set; }
        public int RelativeWeightStrength { get; set; }

        [ExcludeFromApiDocument("customer")]
        public SuitableForWaterState SuitableForWaterState { get; set; }

        [ExcludeFromApiDocument("customer")]
        public Cpex Cpex { get; set; }
        
        [ExcludeFromApiDocument("customer")]
        public Idex Idex { get; set; }

        /// <summary>
        /// Initialized empty, so a new instance never starts with a null table.
        /// </summary>
        [ExcludeFromApiDocument("customer")]
        public List<CalculatedDensityTableRow> CalculatedDensityTable { get; set; } =
            new List<CalculatedDensityTableRow>();
    }
}
