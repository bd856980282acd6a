/*
 * Wraps devices in a list that stays null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class EnviroTrackDeviceList
    {
        public List<EnviroTrackDevice> Devices { get; set; }
    }
}
