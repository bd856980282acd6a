/*
 * Bulk subtype of ProductSavedV1 that repeats the member names of the Get-side Bulk but carries no
 * ExcludeFromApiDocument tags at all.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Events
{
    public class BulkProductSavedV1 : ProductSavedV1
    {
        /// <summary>
        /// Both strength values start at 100 here, while on the Get-side Bulk they default to 0.
        /// </summary>
        public int RelativeBulkStrength { get; set; } = 100;

        public int RelativeWeightStrength { get; set; } = 100;

        public decimal Density { get; set; }

        public DensityMode DensityMode { get; set; }

        public CalculatedDensity CalculatedDensity { get; set; }

        public bool IsCed { get; set; }

        public SuitableForWaterState SuitableForWaterState { get; set; }

        public Cpex Cpex { get; set; }
        
        public Idex Idex { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new event never holds a null table.
        /// </summary>
        public List<CalculatedDensityTableRow> CalculatedDensityTable { get; set; } =
            new List<CalculatedDensityTableRow>();
    }
}
