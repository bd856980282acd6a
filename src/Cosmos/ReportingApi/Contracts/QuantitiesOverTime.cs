/*
 * A base time bucket holding a date, an optional hour and a wet flag, extended by the drilled and
 * loaded rows.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class QuantitiesOverTime
    {
        public DateTime Date { get; set; }
        public int? Hour { get; set; }
        public bool IsWet { get; set; }
    }
}
