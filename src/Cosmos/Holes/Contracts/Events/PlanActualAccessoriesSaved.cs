/*
 * Event carrying a plan's list of actual accessories, each with a product, an optional variant and
 * a quantity.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Events
{
    public class PlanActualAccessoriesSaved : SiteIntegrationEvent
    {
        public Guid PlanId { get; set; }
        /// <summary>
        /// ActualAccessories has no default, so it is null unless set.
        /// </summary>
        public List<PlanActualAccessory> ActualAccessories { get; set; }
    }

    public class PlanActualAccessory
    {
        public Guid Id { get; set; }
        public Guid ProductId { get; set; }
        public Guid? VariantId { get; set; }
        public int Quantity { get; set; }
    }
}
