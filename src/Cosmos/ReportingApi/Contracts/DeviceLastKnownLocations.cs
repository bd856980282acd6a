/*
 * Groups locations under an Id and a Name, with the location list created empty on construction.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class DeviceLastKnownLocations
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<DeviceLastKnownLocation> Locations { get; set; } = new List<DeviceLastKnownLocation>();
    }
}
