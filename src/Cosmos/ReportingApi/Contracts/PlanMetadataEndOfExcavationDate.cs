/*
 * Adds one optional end of excavation date to PlanMetadataBase. Null means no date has been set.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanMetadataEndOfExcavationDate : PlanMetadataBase
    {
        public DateTime? EndOfExcavationDate { get; set; }
    }
}
