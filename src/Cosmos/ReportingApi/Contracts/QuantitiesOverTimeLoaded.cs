/*
 * Extends the time bucket with loading detail: plan, user, equipment, ring and product names,
 * nullable diameter and weight, and a deck count. The dashboard class below wraps these rows in a
 * list that starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class QuantitiesOverTimeLoaded: QuantitiesOverTime
    {
        public string PlanName { get; set; }
        public string UserName { get; set; }
        public string EquipmentName { get; set; }
        public string Ring { get; set; }
        public string Product { get; set; }
        public decimal? Diameter { get; set; }
        public decimal? Weight { get; set; }
        public int DeckCount { get; set; }
    }

    public class QuantitiesOverTimeLoadedDashboard
    {
        public List<QuantitiesOverTimeLoaded> Quantities { get; set; } = new List<QuantitiesOverTimeLoaded>();
    }
}
