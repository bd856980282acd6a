/*
 * Holds one device position with user and equipment names. Longitude, latitude and altitude are
 * required decimals, while the two accuracy values may be null.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class DeviceLastKnownLocation
    {
        public Guid Id { get; set; }
        public string UserName { get; set; }
        public string EquipmentName { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public decimal Altitude { get; set; }
        public decimal? HorizontalAccuracy { get; set; }
        public decimal? VerticalAccuracy { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
