/*
 * Summarises a plan for listing: identity, fired state and dates, hole count, bounding box,
 * materialisation status, median and average heights, local and global centre arrays, and a group
 * label.
 */
using System;
namespace Cosmos.ReportingApi.Contracts
{
    public class PlanListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsFired { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DateFired { get; set; }
        public int TotalHoles { get; set; }
        /// <summary>
        /// Bbox and the centre arrays are plain double arrays, and the type does not fix their
        /// length.
        /// </summary>
        public double[] Bbox { get; set; }
        public PlanMaterializationStatus MaterializationStatus { get; set; }
        /// <summary>
        /// SpatialStatus is a read-only alias that returns MaterializationStatus. It is marked
        /// obsolete, so any use of it raises a compiler warning.
        /// </summary>
        [Obsolete]
        public PlanMaterializationStatus SpatialStatus => MaterializationStatus;
        public decimal? MedianDesignCollarZ { get; set; }
        public decimal? MedianGradeZ { get; set; }
        public double[] AverageCenterLocal { get; set; }
        public double[] AverageCenterGlobal { get; set; }
        public decimal? AverageCenterZ { get; set; }
        public string PlanGroup1 { get; set; }
    }
}
