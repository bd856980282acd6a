/*
 * Reports one product's quantities in one plan at three stages, design, adjusted design and
 * actual, for weight, item count, deck count and inert volume. All twelve fields are non-nullable,
 * so a stage with no data reads as 0 and cannot be told apart from a real zero.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanProductQuantities
    {
        public Guid PlanId { get; set; }
        public Guid ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductType { get; set; }

        public decimal DesignWeight { get; set; }
        public decimal AdjustedDesignWeight { get; set; }
        public decimal ActualWeight { get; set; }

        public int DesignItemCount { get; set; }
        public int AdjustedDesignItemCount { get; set; }
        public int ActualItemCount { get; set; }

        public int DesignDeckCount { get; set; }
        public int AdjustedDesignDeckCount { get; set; }
        public int ActualDeckCount { get; set; }

        public decimal DesignInertVolume { get; set; }
        public decimal AdjustedDesignInertVolume { get; set; }
        public decimal ActualInertVolume { get; set; }
    }
}
