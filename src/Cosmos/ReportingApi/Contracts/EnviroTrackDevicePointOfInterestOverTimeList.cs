/*
 * Wraps device point-of-interest ranges in a list that starts null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class EnviroTrackDevicePointOfInterestOverTimeList
    {
        public List<EnviroTrackDevicePointOfInterestOverTime> Items { get; set; }
    }
}
