/*
 * Reports one plan's compliance for a metric named by a string: an optional score, int hole counts
 * within, under and over tolerance or not considered, and optional amounts. Unlike
 * OverviewCompliance, the amounts are nullable, so a plan can report counts without amounts.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanCompliance
    {
        public Guid PlanId { get; set; }
        public string Metric { get; set; }
        public decimal? Score { get; set; }
        public int HolesWithinTolerance { get; set; }
        public int HolesExceedingUnderTolerance { get; set; }
        public int HolesExceedingOverTolerance { get; set; }
        public int HolesNotConsidered { get; set; }
        public decimal? AmountExceedingUnderTolerance { get; set; }
        public decimal? AmountExceedingOverTolerance { get; set; }
        public decimal? AmountUnderDesign { get; set; }
        public decimal? AmountOverDesign { get; set; }
    }
}
