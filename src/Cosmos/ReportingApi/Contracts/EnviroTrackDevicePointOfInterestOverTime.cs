/*
 * Links a device to a point of interest over a date range, copying the point's name, easting,
 * northing and elevation. StartDate is required, while EndDate may be null.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class EnviroTrackDevicePointOfInterestOverTime
    {
        public Guid Id { get; set; }
        public string DeviceName { get; set; }
        public Guid PointOfInterestId { get; set; }
        public string PointOfInterestName { get; set; }
        public decimal PointOfInterestEasting { get; set; }
        public decimal PointOfInterestNorthing { get; set; }
        public decimal PointOfInterestElevation { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// May be null, unlike the required DateCreated.
        /// </summary>
        public DateTime? DateModified { get; set; }
    }
}
