/*
 * Wraps DeviceLastKnownLocations groups in a list that starts empty.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class DeviceLastKnownLocationsArray
    {
        public List<DeviceLastKnownLocations> Devices { get; set; } = new List<DeviceLastKnownLocations>();
    }
}
