/*
 * Holds optional start and end dates; either may be null when unset.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class BoundingTimes
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
