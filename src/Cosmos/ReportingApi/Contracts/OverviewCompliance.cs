/*
 * Summarises compliance for one metric named by a string: hole counts within tolerance, under it,
 * over it or not considered, and amounts past each tolerance and each side of design. Unlike
 * PlanCompliance, the amounts are non-nullable and there is no plan or score.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class OverviewCompliance
    {
        public string Metric { get; set; }

        public int HolesWithinTolerance { get; set; }
        public int HolesExceedingUnderTolerance { get; set; }
        public int HolesExceedingOverTolerance { get; set; }
        public int HolesNotConsidered { get; set; }

        public decimal AmountExceedingUnderTolerance { get; set; }
        public decimal AmountExceedingOverTolerance { get; set; }
        public decimal AmountUnderDesign { get; set; }
        public decimal AmountOverDesign { get; set; }
    }
}
