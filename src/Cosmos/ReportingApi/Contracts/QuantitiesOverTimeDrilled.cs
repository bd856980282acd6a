/*
 * Extends the time bucket with drilling detail: plan, drill, operator and ring names, nullable
 * diameter, volume and length, a hole count and a redrilled flag. The dashboard class below wraps
 * these rows in a list that starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class QuantitiesOverTimeDrilled: QuantitiesOverTime
    {
        public string PlanName { get; set; }
        public string DrillName { get; set; }
        public string DrillOperator { get; set; }
        public string Ring { get; set; }
        public decimal? Diameter { get; set; }
        public decimal? Volume { get; set; }
        public decimal? Length { get; set; }
        public int Holes { get; set; }
        public bool Redrilled { get; set; }
    }

    public class QuantitiesOverTimeDrilledDashboard
    {
        public List<QuantitiesOverTimeDrilled> Quantities { get; set; } = new List<QuantitiesOverTimeDrilled>();
    }
}
