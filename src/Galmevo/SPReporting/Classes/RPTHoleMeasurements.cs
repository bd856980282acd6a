/*
 * Holds one reading of a hole, keyed by HoleIndex and HoleID. It keeps the property, its value as
 * text and optionally as a number, the nullable occurred and received times, and the user, device
 * and equipment it came from.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>One measurement of a hole received from the cloud service.</summary>
    public class RPTHoleMeasurements
    {
        public int HoleIndex { get; set; }
        public string HoleID { get; set; }
        public string Property { get; set; }
        public string Value { get; set; }
        public double? FloatValue { get; set; }
        public DateTime? TimeOccurred { get; set; }
        public DateTime? TimeReceived { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
